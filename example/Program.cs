// Starts the game: loads the scene and plays it from commands read one a line.
using System;

var player = new Player(Console.Out);
bool echo = Console.IsInputRedirected;
Console.WriteLine("commands: show, click NAME, tap, key NAME, wait SECONDS, focus off|on, quit");
string line;
while (!player.Quit && (line = Console.ReadLine()) != null)
{
    if (echo && line.Trim().Length > 0)
        Console.WriteLine("> " + line.Trim());
    player.Execute(line);
}
