/*
 * Lets drop-item logic drive a visual without knowing its kind. The logic sets its look and
 * placement, ticks it on nature frames, and releases it with Destroy.
 */
using UnityEngine;

namespace Assets.Lib.Fight.Effect
{
    /// <summary>
    /// 掉落物的显示（图片或预制体）
    /// </summary>
    public interface IDropItemView
    {
        void SetColor(Color _color);

        void SetAlpha(float _alpha);

        void SetPosition(Vector3 _position);

        void SetScale(float _scale);

        void SetEulerAngles(Vector3 _angle);

        void OnNatureFrame(int _deltaTime);

        void Destroy();
    }
}
