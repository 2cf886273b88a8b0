/*
 * Runs the update check at startup, then prints TUpdate.Var as the newest version.
 */
using System;
using BizQQSend.Update;

class Example
{
    static void Main()
    {
        // 程序启动时检查更新
        TUpdate.CheckUpdate(1, "http://www.vendor.example/");
        Console.WriteLine("{0} is the newest version", TUpdate.Var);
    }
}
