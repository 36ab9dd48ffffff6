/*
 * Walks a landed enemy toward the controller's stand point, registers it as standing when it
 * arrives and removes it, or swaps it for a ragdoll when it is hit.
 */
using UnityEngine;

public class GroundedEnemy : MonoBehaviour
{
    public GameObject ragdoll;
    public Transform target;
    public Animator animator;
    public float speed = 1;
    public int enemyType = 1;
    public bool reachedStandPt;

    // Start is called before the first frame update
    void Start()
    {
        target = GameController.instance.standPoint.transform;
        animator.SetLayerWeight(animator.GetLayerIndex("Base Layer"), 0);
        animator.SetLayerWeight(animator.GetLayerIndex("OnLand"), 1);
    }

    private void OnEnable()
    {
        // OnEnable runs before Start, so the target and the OnLand animation layer are set on
        // first use and again whenever the object is re-enabled.
        target = GameController.instance.standPoint.transform;
        animator.SetLayerWeight(animator.GetLayerIndex("Base Layer"), 0);
        animator.SetLayerWeight(animator.GetLayerIndex("OnLand"), 1);
    }

    // Update is called once per frame
    void Update()
    {
        //stop running when enough enemies are standing or the game is over
        if (GameController.instance.standingEnemyNo >= GameController.instance.maxStandingEnemy || TankHealth.instance.isDead || InGameObjectives.instance.gameWin)
        {
            animator.SetBool("isRunning", false);
            return;
        }

        animator.SetBool("isRunning", true);
        float step = speed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, target.position, step);
        // MoveTowards returns exactly the target once it is within one step, so the equality test
        // is reached. reachedStandPt stops a second AddStandingEnemy before Destroy takes effect
        // at the end of the frame.
        if(transform.position == target.position && !reachedStandPt)
        {
            reachedStandPt = true;
            GameController.instance.AddStandingEnemy(enemyType);
            Destroy(this.gameObject);
        }
    }

    public void OnHit()
    {
        GameObject r = Instantiate(ragdoll, transform.position, Quaternion.identity);
        Destroy(r, 5);
        Destroy(this.gameObject);
    }
}
