/*
 * Drives the main camera each frame. UpdateCamera first advances any running shake, which leaves a
 * position offset in mMoveValue. It then centres the camera on the main player, clamped to the
 * map, and adds that offset. It also rebuilds viewRange, the world rectangle now in view, as
 * (left, bottom, right, top). ShakeY starts a vertical shake whose strength fades linearly to zero
 * over the given time, and OnShoot uses it for short kicks.
 */
using Lib.Define;
using lib.Manager;
using lib.singleton;
using lib.utils;
using Lib.Role;
using UnityEngine;
using WELDAREX.UI.Component.Data;

namespace Lib.Fight.Manager
{
    public class CameraController : Singleton<CameraController>, INatureAnimation
    {
        /// <summary>
        /// Bounds for the camera centre as (minX, minY, maxX, maxY). UpdateNormal rebuilds them
        /// every frame from the map size and the current view size.
        /// </summary>
        public Vector4 cameraMoveRange = new Vector4();
        public Vector4 viewRange = new Vector4();

        private Player mMainPlayer = null;
        private Camera mCamera = null;
        private Vector3 mCameraPosition;
        private float mTranslateSmooth = 0.35f;
        private Vector3 mCameraSpeed = Vector3.zero;
        private Vector3 mRealCameraAngle = Vector3.zero;
        private float mFrontDistance = 3f;

        public void OnNatureFrame(int _deltaTime)
        {
        }


        private float mCurTime;
        private int mShakeType = 0;
        private Vector3 mShakeMaxValue = Vector3.zero;
        private Vector3 mShakeMinValue = Vector3.zero;
        private Vector3 mMoveValue = Vector3.zero;
        private Vector3 mShakeMoveSpeedValue = Vector3.zero;

        public void UpdateCamera()
        {
            // Camera.main is looked up once and kept. This is the only place mCameraPosition is
            // seeded, from the camera's starting position.
            if (mCamera == null)
            {
                mCamera = Camera.main;
                mCameraPosition = mCamera.transform.position;
            }
            // The shake must run first, so the offset it writes is picked up by UpdateNormal in
            // the same frame.
            UpdateShake();
            UpdateNormal();
        }
        private void UpdateNormal()
        {
            mMainPlayer = PlayerManager.instance.m_mainPlayer;
            if (mMainPlayer == null)
                return;
            float orthographicSize = mCamera.orthographicSize;
            Vector4 mapSize = GlobalDefine.CameraRange;
            //计算出当前屏幕能看到的视野
            float aspect = ((float)Screen.width / (float)Screen.height);
            // The map bounds are pulled in by half the visible width and height so the edge of the
            // view stays inside the map. For example, orthographicSize 5 on a 16:9 screen gives a
            // half-width of about 8.9, so a map left edge of -50 keeps the centre at about -41.1
            // or further right.
            cameraMoveRange.x = mapSize.x + orthographicSize * aspect;
            cameraMoveRange.z = mapSize.z - orthographicSize * aspect;
            cameraMoveRange.y = mapSize.y  + orthographicSize;
            cameraMoveRange.w = mapSize.w - orthographicSize;
            var playerPos = mMainPlayer.GetDisplayMoveData().position;
            // Fixed depth for the camera, not the player's own z.
            playerPos.z = -30;
            Vector3 limit = PositionUtils.LimitToRange(playerPos, cameraMoveRange);
            Camera.main.transform.localPosition = limit + mMoveValue;
            viewRange = new Vector4(limit.x - orthographicSize* aspect, limit.y - orthographicSize, limit.x + orthographicSize * aspect, limit.y + orthographicSize);
            // Rotation is reset every frame, which cancels any rotation left on the camera.
            Camera.main.transform.rotation = Quaternion.identity;
        }
        public void SetFrontDistance(float _value)
        {
            mFrontDistance = _value;
        }
        /// <summary>
        /// Follows a point ahead of the player rather than the player itself. mouthPos lies
        /// mFrontDistance along the player's local x axis. The offset to it is clamped to 14.3 on x
        /// and 11 on y and z, and then SmoothDamp eases the stored position toward that point.
        /// </summary>
        private void UpdateSpace()
        {
            mMainPlayer = PlayerManager.instance.m_mainPlayer;
            if (mMainPlayer == null)
                return;
            var trans = mMainPlayer.GetTransfrom();
            if (trans == null)
                return;
            Vector3 playerPos = trans.position;
            Vector3 mouthPos = trans.position + trans.TransformVector(mFrontDistance, 0f, 0f);
            if (trans != null)
            {
                var angleRange = 11f;
                var xRange = 1.3f;
                //计算出坐标偏移量
                float xValue = Mathf.Clamp(playerPos.x - mouthPos.x, -angleRange * xRange, angleRange * xRange);
                float yValue = Mathf.Clamp(playerPos.y - mouthPos.y, -angleRange, angleRange);
                float zValue = Mathf.Clamp(playerPos.z - mouthPos.z, -angleRange, angleRange);
                Vector3 deltaPos = new Vector3(xValue, yValue, zValue);

                Vector3 targetPos = mCameraPosition;
                var z = targetPos.z;
                targetPos = Vector3.SmoothDamp(targetPos, playerPos - deltaPos + mRealCameraAngle, ref mCameraSpeed, mTranslateSmooth);
                // Depth is taken back from the stored position, so the smoothing only moves x and
                // y.
                targetPos.z = z;
                //限制范围
                var range = 100f;
                var orthoPosXRange = 1f;
                var orthoPosYRange = 0.8f;

                xValue = targetPos.x;
                // The eased position is held within ±100 on x and ±80 on y before it is stored and
                // applied.
                xValue = Mathf.Clamp(xValue, -range * orthoPosXRange, range * orthoPosXRange);

                zValue = targetPos.y;
                zValue = Mathf.Clamp(zValue, -range * orthoPosYRange, range * orthoPosYRange);


                mCameraPosition = new Vector3(xValue, zValue, z);
                mCamera.transform.position = mCameraPosition + mMoveValue;
                var orthographicSize = mCamera.orthographicSize;
                var aspect = ((float)Screen.width / (float)Screen.height);
                viewRange = new Vector4(mCameraPosition.x - orthographicSize * aspect, mCameraPosition.y - orthographicSize, mCameraPosition.x + orthographicSize * aspect, mCameraPosition.y + orthographicSize);
            }
        }

        public void OnShoot(float _intensity)
        {
            ShakeY(_intensity,0.08f,0.08f);
        }
        //幅度
        private float mShakeIntensity = 1;
        //时间间隔
        private float mInval = 0.03f;
        //时间
        private float mShakeTime = 0.3f;

        float mShakeDecay;
        /// <summary>
        /// Calling this while a shake is running restarts it with the new values.
        /// </summary>
        public void ShakeY(float _intensity, float _time, float _inval = 0.03f)
        {
            mShakeIntensity = _intensity;
            mShakeTime = _time;
            mInval = _inval;
            mShakeType = 1;
            
           mShakeMaxValue = new Vector3(0, mShakeIntensity*0.2f, 0);
           //强制归零
           mShakeMinValue = Vector3.zero;
           // Linear fade rate: intensity reaches zero after _time seconds of frames. For example,
           // OnShoot(1) gives a peak offset of 0.2 and a decay of 12.5 per second, ending after
           // about 0.08 s.
           mShakeDecay = mShakeIntensity / _time;
        }
        private void UpdateShake() {
            if (mShakeType == 1)
            {
                DoShakeY();
            }
        }
        //抖动
        private void DoShakeY()
        {
            var deltaTime = Time.deltaTime;
            if (mShakeIntensity <= 0)
            {
                mShakeType = 0;
                mMoveValue = Vector3.zero;
                return;
            }
            // mCurTime keeps counting across shakes, so a new shake starts at whatever phase the
            // last one left.
            mCurTime += deltaTime;
            var cam = Camera.main;
            Transform trans = cam.transform;
            // The phase within one interval becomes a triangle wave that rises from 0 to 1 and
            // falls back, and is then squared. For example, mInval 0.08 and mCurTime 0.02 give
            // phase 0.25, triangle 0.5 and squared 0.25, so the offset is a quarter of
            // mShakeMaxValue.
            var time = mCurTime /mInval;
            time = time - Mathf.FloorToInt(time);
            time = time * 2;
            if(time > 1)
                time = 2-time;
            time = time * time;
            mMoveValue = mShakeMaxValue * time;
            // The peak offset stays fixed. Only the remaining intensity falls, and it decides when
            // the shake stops.
            mShakeIntensity -= mShakeDecay*deltaTime;
        }

        /// <summary>
        /// Moves and tilts the camera transform directly, by random amounts scaled by intensity,
        /// instead of going through mMoveValue.
        /// </summary>
        private void DoShakeXY()
        {
            var deltaTime = Time.deltaTime;
            if (mShakeIntensity <= 0)
            {
                 mShakeType = 0;
                 mMoveValue = Vector3.zero;
                return;
            }
           var cam = Camera.main;
           Transform trans = cam.transform;
            trans.position += (Random.insideUnitSphere * mShakeIntensity * 0.2f);
            trans.rotation = new Quaternion(
              ((Random.value * 2 * mShakeIntensity) - mShakeIntensity) * 0.01f,
              ((Random.value * 2 * mShakeIntensity) - mShakeIntensity) * 0.01f,
                0,
                1
                );
            mShakeIntensity -= mShakeDecay* deltaTime;
        }

        /// <summary>
        /// Works like the XY variant but turns the camera around its up axis. It returns without
        /// resetting mMoveValue.
        /// </summary>
        private void DoShakeX()
        {
            var deltaTime = Time.deltaTime;
            if(mShakeIntensity<=0)
            {
                mShakeType = 0;
                return;
            }
            var cam = Camera.main;
            Transform trans = cam.transform;
            trans.position += (Random.insideUnitSphere * mShakeIntensity* 0.2f);
            trans.Rotate(Vector3.up, (Random.value * 2 * mShakeIntensity) - mShakeIntensity,Space.Self);
            mShakeIntensity -= mShakeDecay*deltaTime;
        }
    }
}
