// Stand-in for Cinemachine (Cinemachine, Cinemachine.Utility): virtual cameras keep their priority,
// follow target, lens and transposer offset; the brain puts its camera where the live (highest
// priority, active) virtual camera is and gives it that lens size, in LateUpdate.
using System.Linq;
using UnityEngine;

namespace Cinemachine
{
    public struct LensSettings
    {
        public float OrthographicSize;
    }

    public abstract class CinemachineComponentBase : MonoBehaviour { }

    public class CinemachineTransposer : CinemachineComponentBase
    {
        public Vector3 m_FollowOffset = new Vector3(0f, 0f, -10f);
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public int m_Priority = 10;
        public Transform m_Follow;
        public LensSettings m_Lens = new LensSettings { OrthographicSize = 10f };

        public int Priority { get => m_Priority; set => m_Priority = value; }
        public Transform Follow { get => m_Follow; set => m_Follow = value; }

        // The body stage: a transposer, added on first request as a new virtual camera's default body.
        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase
        {
            var c = GetComponent<T>();
            return c != null ? c : gameObject.AddComponent<T>();
        }
    }

    public class CinemachineBrain : MonoBehaviour
    {
        private void LateUpdate()
        {
            var live = FindObjectsOfType<CinemachineVirtualCamera>().Where(v => v.enabled).OrderByDescending(v => v.Priority).FirstOrDefault();
            if (live == null) return;
            var body = live.GetComponent<CinemachineTransposer>();
            if (live.Follow != null && body != null) live.transform.position = live.Follow.position + body.m_FollowOffset;
            transform.position = live.transform.position;
            var cam = GetComponent<Camera>();
            if (cam != null) cam.orthographicSize = live.m_Lens.OrthographicSize;
        }
    }

    public class CinemachineImpulseSource : MonoBehaviour
    {
        // Stand-in only: how many impulses were generated (there is no shake to simulate).
        public int impulseCount;
        public void GenerateImpulse() => impulseCount++;
    }

    public class CinemachineImpulseManager
    {
        public static CinemachineImpulseManager Instance { get; } = new CinemachineImpulseManager();
        public bool IgnoreTimeScale;
    }
}

namespace Cinemachine.Utility { internal static class Namespace { } }
