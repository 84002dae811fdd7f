using UnityEngine;

namespace GameFrame {
    /// <summary>
    /// A scene object that GameController's pointer routing reaches on the Clickable layer; each
    /// call gets the pointer's world position.
    /// </summary>
    public interface IClickable {
        void PressDown(Vector3 inputPosition);
        void Pressing(Vector3 inputPosition);
        void PressUp(Vector3 inputPosition);
    }

    public delegate void normalDelegate();
}
