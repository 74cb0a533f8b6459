// Stand-in of the Unity engine's Android bridge, standing for the Android activity's ad service:
// a call writes "[ad] NAME" and returns default; no ad is shown and no callback comes back.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public T GetStatic<T>(string fieldName) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default;

        public T Call<T>(string methodName, params object[] args)
        {
            Console.WriteLine("[ad] " + methodName);
            return default;
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
