using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The example host: loads scene 0, then takes typed taps, messages and waits from standard input.
/// PlayerPrefs are read from the file named as the first argument (default playerprefs.txt) and
/// written back when the input ends.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        PlayerPrefs.Load(args.Length > 0 ? args[0] : "playerprefs.txt");
        Scenes.Register();
        Engine.LoadFirst();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line);
            try
            {
                if (words[0] == "tap" && words.Length == 2) Engine.Tap(words[1]);
                else if (words[0] == "send" && words.Length >= 3) Send(words[1], words[2], words.Length > 3 ? words[3] : null);
                else if (words[0] == "wait" && words.Length == 2) Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                else Console.WriteLine("commands: tap NAME | send NAME METHOD [ARG] | wait SECONDS");
            }
            catch (Exception e)
            {
                Console.WriteLine($"error: {e.GetType().Name}: {e.Message}");
            }
        }
        PlayerPrefs.Save();
    }

    // As the activity's UnitySendMessage: ARG becomes the method's parameter type.
    static void Send(string name, string method, string arg)
    {
        var target = GameObject.Find(name);
        if (target == null)
        {
            Console.WriteLine($"no active object {name}");
            return;
        }
        var parameters = target.GetComponents<MonoBehaviour>()
            .Select(c => c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            .FirstOrDefault(m => m != null)?.GetParameters();
        if (parameters == null)
        {
            Console.WriteLine($"{name} has no method {method}");
            return;
        }
        var type = parameters.Length == 0 ? null : parameters[0].ParameterType;
        object value = type == typeof(int) ? int.Parse(arg) : type == typeof(bool) ? bool.Parse(arg) : type == typeof(GameObject) ? GameObject.Find(arg) : arg;
        target.SendMessage(method, value);
        Engine.Frame();
    }
}
