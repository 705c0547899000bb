/*
 * Manages an off-screen preview that an EffectCamera renders into its target texture. The preview
 * is either a ShadowCircle prefab or a player model set up with SetPifeng; each is created lazily
 * in a shared container and hidden when the other is shown. Update cycles the model's direction
 * over time, and the save methods read a render texture back into a PNG file on disk.
 */
using Assets.Lib.Fight.GameItem.Role;
using lib.singleton;
using Lib.Role;
using lib.utils;
using System;
using System.IO;
using UnityEngine;

namespace Assets.Scripts.UI.EffectView
{
    public class EffectViewManager : Singleton<EffectViewManager>
    {
        /// <summary>
        /// Captured from the camera in Init; SaveCurPng writes this texture, while GetRenderTexture
        /// reads the camera's current target.
        /// </summary>
        private RenderTexture mRenderTexture;

        private Transform mContainer;

        private RenderTexture mTexture;

        private Camera mCamera;

        private ShadowCircle mShadowCircle;

        private PlayerViewWithModel mModel;

        private float RunTime;

        public void Init(GameObject _obj)
        {
            this.mCamera = _obj.transform.FindChild("EffectCamera").GetComponent<Camera>();
            this.mContainer = _obj.transform.FindChild("Container");
            this.mRenderTexture = this.mCamera.targetTexture;
        }

        public void Update()
        {
            if (this.mModel != null && this.mModel.visible)
            {
                this.RunTime += Time.deltaTime;

                if (this.RunTime > 5)
                {
                    this.RunTime = 0;
                }

                // Truncation gives one direction step per second: RunTime 2.7 gives state 2, and
                // anything above 5 resets to 0, so states run 0 to 4, with 5 only when RunTime is
                // exactly 5.
                int state = (int)(this.RunTime / 1.0f);

                this.mModel.SetSpeedDirect((Direct)state,false);
            }
        }

        public RenderTexture GetRenderTexture()
        {
            return this.mCamera.targetTexture;
        }

        public void ShowCircle(string _url)
        {
            // Hides the model so only the circle is visible; the circle is created once and
            // reused.
            if (this.mModel != null)
            {
                this.mModel.Hide();
            }

            if (this.mShadowCircle == null)
            {
                this.mShadowCircle = new ShadowCircle();
                this.mShadowCircle.SetContainer(this.mContainer);
            }

            this.mShadowCircle.Show();
            this.mShadowCircle.SetPrefabName(_url);
        }

        public void ShowPifeng(int _id)
        {
            if (this.mShadowCircle != null)
            {
                this.mShadowCircle.Hide();
            }

            if (this.mModel == null)
            {
                this.mModel = new PlayerViewWithModel(this.mContainer);
                // Set up only on first creation, with weapon 1 and a 90-degree rotation about Z;
                // later calls just show the model and change the pifeng.
                this.mModel.SetWeapon(1);
                this.mModel.SetEulerAngles(new Vector3(0,0,90));
            }

            this.mModel.Show();
            this.mModel.SetPifeng(_id);
        }

        public void SaveCurPng(string _name)
        {
            // Writes into a temp folder under Application.dataPath, named after _name.
            SaveRenderTextureToPNG(this.mRenderTexture, Application.dataPath + "/temp", _name);
        }

        /// <summary>  
        /// 截屏特殊效果  
        /// </summary>  
        public bool SaveRenderTextureToPNG(Texture inputTex, Shader outputShader,
            string contents, string pngName)
        {
            // Blits the input through a material built from outputShader into a temporary texture,
            // saves that, then releases it.
            RenderTexture temp = RenderTexture.GetTemporary(inputTex.width, inputTex.height, 0, RenderTextureFormat.Default);

            Material mat = new Material(outputShader);

            Graphics.Blit(inputTex, temp, mat);
            bool ret = SaveRenderTextureToPNG(temp, contents, pngName);
            RenderTexture.ReleaseTemporary(temp);
            return ret;
        }

        /// <summary>  
        /// 截屏  
        /// </summary>  
        public bool SaveRenderTextureToPNG(RenderTexture rt, string contents, string pngName)
        {
            // ReadPixels reads from RenderTexture.active, so rt is made active for the read and
            // the previous one is restored afterwards.
            RenderTexture prev = RenderTexture.active;
            RenderTexture.active = rt;
            Texture2D png = new Texture2D(rt.width, rt.height, TextureFormat.ARGB32, false);
            png.ReadPixels(new Rect(0, 0, rt.width, rt.height), 0, 0);
            byte[] bytes = png.EncodeToPNG();

            if (!Directory.Exists(contents))
                Directory.CreateDirectory(contents);

            FileStream file = File.Open(contents + "/" + pngName + ".png", FileMode.Create);
            BinaryWriter writer = new BinaryWriter(file);
            writer.Write(bytes);
            file.Close();
            UnityEngine.Object.DestroyImmediate(png);
            png = null;
            RenderTexture.active = prev;

            Debug.LogError("保存图片成功：" + contents + "/" + pngName + ".png");
            return true;
        }
    }
}
