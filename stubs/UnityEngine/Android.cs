// Stands in for Unity's Android bridge (UnityEngine.AndroidJavaObject, AndroidJavaClass): the game creates
// one only when the platform is Android, which it never is here, so it does nothing.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void CallStatic(string methodName, params object[] args) { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
