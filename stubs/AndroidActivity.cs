// Stand-in for the Android side (UnityEngine's AndroidJavaClass and AndroidJavaObject) and for the
// device's activity: not Unity's code nor the activity's. The activity prints each call it gets,
// with its arguments; the activity's calls back into the game are the host's `send` command.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public void Call(string methodName, params object[] args) =>
            Engine.Print($"[activity] {methodName}({string.Join(", ", args.Select(a => a is string ? $"\"{a}\"" : a))})");

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        // currentActivity of com.unity3d.player.UnityPlayer: the activity.
        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject();
    }
}
