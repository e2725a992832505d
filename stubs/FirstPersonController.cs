// Small replacement for the Standard Assets first-person controller (outside code): example/ moves
// the player only while it is enabled.
namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : UnityEngine.MonoBehaviour
    {
        public UnityEngine.Camera m_Camera;
    }
}
