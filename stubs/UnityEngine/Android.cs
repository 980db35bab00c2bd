// Unity engine stand-in: the Android bridge. The activity of "com.unity3d.player.UnityPlayer" prints
// each call. It is also the billing stand-in: every showPayADV is answered unpaid, with
// UnitySendMessage("GameManager", "payFail", "<point>") on the next frame, as the Android side answers.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("android: " + methodName + "(" + string.Join(", ", args.Select(a => a + "")) + ")");
            if (methodName == "showPayADV")
            {
                string point = args.Length > 0 ? args[0] + "" : "";
                Engine.Post(() => UnitySendMessage("GameManager", "payFail", point));
            }
        }

        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + fieldName);
            // Any static field that is not an object reads as default here. Unity reads the value
            // of the Java field.
            return default(T);
        }

        private static void UnitySendMessage(string objectName, string method, string message)
        {
            GameObject target = GameObject.Find(objectName);
            if (target != null) target.SendMessage(method, message);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
