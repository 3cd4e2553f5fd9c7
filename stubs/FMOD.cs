// Stand-in for FMOD Studio's Unity integration, the sound engine: not FMOD's code. It plays nothing;
// each event start and parameter change is written to the log.
using UnityEngine;

namespace FMODUnity
{
    public class EventRefAttribute : System.Attribute { }

    public static class RuntimeManager
    {
        public static FMOD.Studio.EventInstance CreateInstance(string path) => new FMOD.Studio.EventInstance(path);
    }

    public class StudioEventEmitter : MonoBehaviour
    {
        public void SetParameter(string name, float value) => Debug.Log("FMOD " + gameObject.name + ": " + name + " = " + value);
    }
}

namespace FMOD.Studio
{
    public struct EventInstance
    {
        readonly string path;
        public EventInstance(string path) => this.path = path;
        public void start() => UnityEngine.Debug.Log("FMOD start " + path);
        public void setParameterValue(string name, float value) => UnityEngine.Debug.Log("FMOD " + path + ": " + name + " = " + value);
    }
}
