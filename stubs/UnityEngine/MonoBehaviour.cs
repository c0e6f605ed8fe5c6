// Stand-in for Unity's MonoBehaviour (UnityEngine): coroutines, Invoke timers and print for the game's scripts.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            foreach (MethodInfo m in PlayerLoop.FindMethods(GetType(), methodName))
            {
                if (!typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) continue;
                int n = m.GetParameters().Length;
                if (n == 1 && value == null && m.GetParameters()[0].ParameterType.IsValueType) continue;
                IEnumerator routine;
                try { routine = (IEnumerator)m.Invoke(this, n == 0 ? null : new[] { value }); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
                return PlayerLoop.StartCoroutine(this, routine, methodName);
            }
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }

        public void StopCoroutine(string methodName) { PlayerLoop.StopCoroutines(this, c => c.method == methodName); }
        public void StopAllCoroutines() { PlayerLoop.StopCoroutines(this, null); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoop.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { PlayerLoop.CancelInvoke(this, null); }

        public bool useGUILayout { get; set; } = true;

        public static void print(object message) { Debug.Log(message); }
    }
}
