// Example: drives one controller through the MiriLix facade. The argument is the controller file.
// Each call's return code is printed; the exit code counts the calls that did not succeed.
using System;
using System.Collections.Generic;
using System.Threading;
using MiriLix;

if (args.Length != 1)
{
    Console.Error.WriteLine("usage: MiriLixExample <controllers.xml>");
    return 2;
}

var lix = new MiriLix.MiriLix();
int failed = 0;
void Call(string name, int code, int success)
{
    Console.WriteLine($"{name} -> {code}");
    if (code != success) failed++;
}

Call("AG_AddController", lix.AG_AddController(args[0]), 0);
Call("AG_Connect", lix.AG_Connect(out List<int> failure), 0);
Call("AG_AxisOn(0)", lix.AG_AxisOn(AxisNumber.Axis_0), 0);
Call("AG_PtpMode(0)", lix.AG_PtpMode(AxisNumber.Axis_0), 1);

Call("AG_StartPtp(0, absolute, 1000)", lix.AG_StartPtp(AxisNumber.Axis_0, 1, 1000, 5000), 1);
Call("AG_GetPrfPos(0)", lix.AG_GetPrfPos(AxisNumber.Axis_0, out int pos), 1);
Console.WriteLine($"  position {pos}");
Call("AG_StartPtp(0, relative, 250)", lix.AG_StartPtp(AxisNumber.Axis_0, 0, 250, 5000), 1);
Call("AG_GetPrfPos(0)", lix.AG_GetPrfPos(AxisNumber.Axis_0, out pos), 1);
Console.WriteLine($"  position {pos}");

Call("AG_LineXY(0, 3000, 2000)", lix.AG_LineXY(AxisNumber.Axis_0, 3000, 2000, 100000, 100000, 5000, 0), 1);
Call("AG_CncBegin(0)", lix.AG_CncBegin(AxisNumber.Axis_0), 1);
// The positions the facade reads are refreshed every 50 ms; give the refresh time to run.
Thread.Sleep(200);
Call("AG_GetPrfPos(0)", lix.AG_GetPrfPos(AxisNumber.Axis_0, out int x), 1);
Call("AG_GetPrfPos(1)", lix.AG_GetPrfPos(AxisNumber.Axis_1, out int y), 1);
Console.WriteLine($"  position x {x}, y {y}");

Call("AG_DisConnect", lix.AG_DisConnect(out failure), 0);
return failed;
