// Stand-in for the vendor's updater, update.exe, another program that is not here:
// prints the package URL and the program file name it is handed as "<url>|<name>".
using System;

class Update
{
    static void Main(string[] args)
    {
        string[] arg = string.Join(" ", args).Split('|');
        Console.WriteLine("update.exe: package {0} for {1}", arg[0], arg[1]);
    }
}
