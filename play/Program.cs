// The start: builds the first scene, then reads commands from standard input, one a line.
using System;

var seed = Array.IndexOf(args, "--seed") is int i && i >= 0 && i + 1 < args.Length ? int.Parse(args[i + 1]) : (int?)null;
var host = Host.Boot(seed);
host.Print();
string line;
while (!host.Ended && (line = Console.ReadLine()) != null)
{
    if (line.Trim() == "quit") break;
    host.Run(line);
    host.Print();
}
