// Stand-in for Unity's AI and UI modules and for Standard Assets' first-person controller, not their
// code: only the members that src/ calls, and a way for the host to click a button.
using UnityEngine.Events;

namespace UnityEngine.AI
{
    /// <summary>No navigation mesh: the agent walks straight toward its destination at speed units a second.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3? target;

        public float speed { get; set; } = 3.5f;

        public Vector3 destination
        {
            get => target ?? transform.position;
            set => target = value;
        }

        void Update()
        {
            float left = Vector3.Distance(destination, transform.position), step = speed * Time.deltaTime;
            transform.position = left <= step ? destination : transform.position + (destination - transform.position) * (step / left);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;

        /// <summary>The host clicks a button with it.</summary>
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; }
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }
}

namespace UnityStandardAssets.Characters.FirstPerson
{
    using UnityEngine;

    public class FirstPersonController : MonoBehaviour
    {
        public float m_WalkSpeed = 6, m_RunSpeed = 9;
    }
}
