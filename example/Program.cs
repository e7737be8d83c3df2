// Starts the fish-tank app on the console: each typed line is one command (see the README), and
// the screen is printed after it. quit, or the end of the input, quits the app.
using System;
using UnityEngine;

Scene scene = new Scene();
Console.WriteLine(scene.Show());
string line;
while (!PlayerLoop.hasQuit && (line = Console.ReadLine()) != null)
{
    if (!scene.Run(line))
    {
        Console.WriteLine("unknown command: " + line.Trim() + " (commands: " + scene.CommandList() + ")");
    }
    else if (!PlayerLoop.hasQuit)
    {
        Console.WriteLine(scene.Show());
    }
}
if (!PlayerLoop.hasQuit)
{
    Application.Quit();
}
