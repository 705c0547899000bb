/*
 * A camera component that chains the flashbang and gray passes in OnRenderImage. Awake requests
 * both materials through ResourceManager callbacks and disables itself; SetGray and
 * SetFlashbangValue then switch passes on, and UpdateEnable keeps the component enabled only while
 * some pass is active, since Unity calls OnRenderImage only on enabled components.
 */
using lib.resource;
using lib.singleton;
using UnityEngine;
using System.Collections.Generic;

namespace Lib.AfterEffect
{
    public class AfterEffectRenderer : MonoBehaviour
    {


        private Camera mCamera;

        private Material mGrayMaterial;
        private Material mFlashbangMaterial;
        private bool mGrayEffect;
        private bool mFlashbangEffect;
        private bool mBlurEffect;

        private readonly List<DrawCall> mDrawCalls = new List<DrawCall>();

        private bool mSupportedGray;
        private bool mSupportedFlashbang;

        private void Awake()
        {
            mCamera = Camera.main;

            Singleton<ResourceManager>.instance.GetResourceForMaterial("Materials/AE_Gray", OnGetGrayMaterial);
            Singleton<ResourceManager>.instance.GetResourceForMaterial("Materials/AE_Flashbang", OnGetFlashbang);
            UpdateEnable();
        }

        private void OnGetGrayMaterial(ResourceProxy _resourceProxy)
        {
            mGrayMaterial = _resourceProxy.GetMaterial();
            // Until this callback runs, mSupportedGray stays false and the gray pass is a plain
            // copy.
            mSupportedGray = mGrayMaterial.shader.isSupported;
        }

        private void OnGetFlashbang(ResourceProxy _resourceProxy)
        {
            mFlashbangMaterial = _resourceProxy.GetMaterial();
            mSupportedFlashbang = mFlashbangMaterial.shader.isSupported;
        }


        #region Flashbang

        public void SetFlashbangValue(float _value)
        {
            // Both outputs scale linearly: a value of 1 gives offsets of 0.05 and −0.05 and an
            // alpha of 0.96.
            float offsetValue = _value * 0.05f;

            float addValue = _value * 1.2f * 0.8f;

            // While the material has not loaded, the flashbang pass stays off whatever value is
            // passed in.
            if (mFlashbangMaterial != null)
            {
                mFlashbangMaterial.SetFloat("_OffsetValue1", offsetValue);
                mFlashbangMaterial.SetFloat("_OffsetValue2", -offsetValue);

                mFlashbangMaterial.SetFloat("_AddAlpha", addValue);
                mFlashbangEffect = _value > 0;
            }
            else
            {
                mFlashbangEffect = false;
            }
            UpdateEnable();
        }
        #endregion


        public void SetGray(bool _gray)
        {
            mGrayEffect = _gray;
            UpdateEnable();
        }
        public void UpdateEnable()
        {
            // Awake runs this with every flag false, so the component starts disabled.
            enabled = mGrayEffect || mBlurEffect || mFlashbangEffect;
        }
        private void OnDisable()
        {
        }


        private void Update()
        { }

        private void OnPreRender()
        { }

        private delegate void DrawCall(RenderTexture _source, RenderTexture _destination);

        void OnRenderImage(RenderTexture _source, RenderTexture _destination)
        {


            RenderTexture _previous = _source;
            RenderTexture _next = _destination;

            // Passes run flashbang first, then gray.
            mDrawCalls.Clear();
            if (mFlashbangEffect)
                mDrawCalls.Add(ApplyFlashbang);
            if (mGrayEffect)
                mDrawCalls.Add(ApplyGray);

            // Each pass writes into a temporary texture except the last, which writes to
            // _destination; the previous pass's temporary is released after being read, and
            // _source is never released. With both passes: _source → temp, temp → _destination,
            // release temp.
            for (int _i = 0; _i < mDrawCalls.Count; _i++)
            {
                if (_i == 0)
                {
                    _previous = _source;
                }
                if (_i == mDrawCalls.Count - 1)
                {
                    _next = _destination;
                }
                else
                {
                    // Temporaries match the source size, with a 32-bit depth buffer and ARGB32
                    // format.
                    _next = RenderTexture.GetTemporary(_source.width, _source.height, 32, RenderTextureFormat.ARGB32);
                }
                mDrawCalls[_i](_previous, _next);
                if (_i != 0)
                {
                    RenderTexture.ReleaseTemporary(_previous);
                }
                _previous = _next;
            }
            // With no active pass the frame is still copied through unchanged.
            if (mDrawCalls.Count == 0)
            {
                Graphics.Blit(_source, _destination);
            }
        }

        private void ApplyFlashbang(RenderTexture _source, RenderTexture _destination)
        {
            // An unsupported shader turns the pass into a plain copy rather than skipping it, so
            // the next pass still receives a filled texture.
            if (mSupportedFlashbang)
            {
                Graphics.Blit(_source, _destination, mFlashbangMaterial);
            }
            else
            {
                Graphics.Blit(_source, _destination);
            }
        }

        private void ApplyGray(RenderTexture _source, RenderTexture _destination)
        {
            if (mSupportedGray)
            {
                Graphics.Blit(_source, _destination, mGrayMaterial);
            }
            else
            {
                Graphics.Blit(_source, _destination);
            }
        }

    }



}
