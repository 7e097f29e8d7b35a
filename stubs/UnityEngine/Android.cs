// Stand-in for Unity's Android bridge and for the game's Android activity, the Java side with its
// ad and billing services, which can't run here. The activity records each call in order and
// answers as the Java side would, with UnitySendMessage. It is unpaid: a purchase or a video
// unlocks nothing unless a test's own call sets Paid.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public virtual void Call(string methodName, params object[] args)
        {
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        // The only static the scripts read is com.unity3d.player.UnityPlayer.currentActivity.
        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidActivity();
        }
    }

    public sealed class AndroidActivity : AndroidJavaObject
    {
        public static readonly List<string> Calls = new List<string>();
        public static bool Paid;

        public override void Call(string methodName, params object[] args)
        {
            string call = methodName + "(" + string.Join(", ", args) + ")";
            Debug.Log("Android: " + call);
            Calls.Add(call);
            switch (methodName)
            {
                case "Gengduo":
                    UnitySendMessage("CallBackManager", "GengduoCallBack", "");
                    break;
                case "BuyWeapon":
                case "VDWeapon":
                    if (Paid)
                    {
                        UnitySendMessage("CallBackManager", "BuyGun", (string)args[0]);
                    }
                    break;
                case "BuyMode":
                case "VDMode":
                    if (Paid)
                    {
                        UnitySendMessage("CallBackManager", "ModeCallBack", "");
                    }
                    break;
            }
        }

        // As the Java side's UnityPlayer.UnitySendMessage: the scripts of the active object of
        // that name get the call.
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject.Find(objectName)?.SendMessage(methodName, message);
        }
    }
}
