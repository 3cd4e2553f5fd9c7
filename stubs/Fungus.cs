// Stand-in for Fungus: not Fungus's code. The flowcharts that answer a message are scene content,
// so a broadcast message is only written to the log.
namespace Fungus
{
    public class Flowchart
    {
        public static void BroadcastFungusMessage(string messageName) => UnityEngine.Debug.Log("Fungus message: " + messageName);
    }
}
