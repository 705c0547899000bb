/*
 * Declares the operations role code uses on a role's visual, so one caller can drive either kind
 * of view the same way. SetView configures the view, with or without a tint, and the other members
 * place, face, animate and show it. Facing takes either a Direct value or a plain angle.
 */
using UnityEngine;
using lib.utils;

namespace Lib.Role
{
    /// <summary>
    /// The view of a role: a sprite sequence (AbsSequenceView) or a model (PlayerViewWithModel).
    /// </summary>
    public interface IRoleView
    {
        string name { get; set; }
        Transform transform { get; }
        Vector3 position { get; }

        void SetView(int _imageType, float _size, float _speed);
        void SetView(int _imageType, float _size, float _speed, Color _color);
        void PlayAnimation(SpriteAnimationGroup _group);
        void SetPosition(Vector3 _pos);
        void SetScale(float _scale);
        void SetEulerAngles(Vector3 _angle);
        void SetSpeedDirect(Direct _direct, bool _force = false);
        void SetSpeedDirect(float _angle);
        void SetReloadState(bool _state);
        void Shine();
        void Show();
        void Hide();
        void OnNatureFrame(int _deltaTime);
        void Destroy();
    }
}
