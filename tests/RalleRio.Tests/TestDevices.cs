using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using RalleRio;
using Xunit;

/// <summary>
/// The stand-in's device table for the whole test run: 127.0.M.N answers as model M (1 AGC300,
/// 2 AGC301, 3 AGD155, 4 AGM400, 5 AGM800) for N = 1..40. Each test class takes its own N, so
/// classes running in parallel never share a device. 127.0.9.x is listed nowhere.
/// </summary>
static class TestDevices
{
    static readonly string[] Models = { "AGC300", "AGC301", "AGD155", "AGM400", "AGM800" };

    [ModuleInitializer]
    internal static void Init()
    {
        Environment.SetEnvironmentVariable("AACOMM_DEVICES", string.Join(",",
            Enumerable.Range(1, Models.Length).SelectMany(m => Enumerable.Range(1, 40).Select(n => $"127.0.{m}.{n}:{Models[m - 1]}"))));
        // The controllers' refresh timers run on the thread pool; enough threads keep them on time.
        ThreadPool.SetMinThreads(32, 32);
    }

    public static string Address(string model, int n) => $"127.0.{Array.IndexOf(Models, model) + 1}.{n}";

    public static T Connected<T>(int n) where T : MotionController, new()
    {
        var controller = new T();
        Assert.True(controller.Connect(Address(typeof(T).Name, n)), controller.ErrorMessage);
        return controller;
    }

    /// <summary>Waits up to five seconds for the refresh timer to make the condition true.</summary>
    public static void WaitFor(Func<bool> condition)
    {
        for (int i = 0; i < 100 && !condition(); i++)
            Thread.Sleep(50);
        Assert.True(condition());
    }

    public static string Raw(MotionController controller, string command)
    {
        Assert.True(controller.SendCommandString(command, out string reply), controller.ErrorMessage);
        return reply;
    }

    public static string Bulk(MotionController controller, string query)
    {
        Assert.True(controller.SendBulkCommandString(query, out string reply), controller.ErrorMessage);
        return reply;
    }
}
