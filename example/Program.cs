// The start: builds the scene, then reads one command a line from standard input and prints the
// screen after each. Optional arguments: screen WIDTH HEIGHT (default 720 1560).
using System;

if (args.Length == 2)
    Scene.Load(int.Parse(args[0]), int.Parse(args[1]));
else
    Scene.Load();
Scene.Frames(1);
Console.WriteLine(Scene.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.Trim() == "")
        continue;
    Console.WriteLine("> " + line);
    Scene.Command(line);
    Console.WriteLine(Scene.Screen());
}
