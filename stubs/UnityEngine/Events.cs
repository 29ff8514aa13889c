// Stand-in for the Unity engine, written from the scripts' calls: events with listeners added in
// code, as a scene file would wire them. Unity itself is not rebuilt here.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        UnityAction mCalls;

        public void AddListener(UnityAction call) { mCalls += call; }
        public void Invoke() { mCalls?.Invoke(); }
    }

    public class UnityEvent<T0>
    {
        UnityAction<T0> mCalls;

        public void AddListener(UnityAction<T0> call) { mCalls += call; }
        public void Invoke(T0 arg0) { mCalls?.Invoke(arg0); }
    }
}
