/*
 * Applies a saturation change to a UI Graphic through a custom shader material. A 5×5 row-major
 * colour matrix in mArr is rebuilt from identity on each change, multiplied by a saturation
 * matrix, and its rows are split into four channel vectors plus an offset vector sent to the
 * material. Awake creates the material and sets saturation to -1, which triggers the first apply.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace selfComponent
{
    public class ColorMatrix : MonoBehaviour
    {
		private static readonly double[] DELTA_INDEX = new double[]{0f,0.01,0.02,0.04,0.05,0.06,0.07,0.08,0.1,0.11,0.12,0.14,0.15,0.16,0.17,0.18,0.2,0.21,0.22,0.24,0.25,0.27,0.28,0.3,0.32,0.34,0.36,0.38,0.4,0.42,0.44,0.46,0.48,0.5,0.53,
			0.56,0.59,0.62,0.65,0.68,0.71,0.74,0.77,0.8,0.83,0.86,0.89,0.92,0.95,0.98,1,1.06,1.12,1.18,1.24,1.3,1.36,1.42,1.48,1.54,1.6,1.66,1.72,1.78,1.84,1.9,1.96,2,2.12,
			2.25,2.37,2.5,2.62,2.75,2.87,3,3.2,3.4,3.6,3.8,4,4.3,4.7,4.9,5,5.5,6,6.5,6.8,7,7.3,7.5,7.8,8,8.4,8.7,9,9.4,9.6,9.8,10};

        

		/// <summary>
		/// Five-by-five identity in row-major order; LENGTH is therefore 25, and reset copies it
		/// into mArr.
		/// </summary>
		private static readonly float[] IDENTITY_MATRIX = new float[]{1f,0,0,0,0,
			0,1f,0,0,0,
			0,0,1f,0,0,
			0,0,0,1f,0,
			0,0,0,0,1f};

        

		private static readonly int LENGTH = IDENTITY_MATRIX.Length;

        //********************************************************************

		private float[] mArr = new float[]{1f,0,0,0,0,
			0,1f,0,0,0,
			0,0,1f,0,0,
			0,0,0,1f,0,
			0,0,0,0,1f};

        private Graphic mGraphic;
        private Material mMaterial;

        private float mSaturation;

		private Vector4 mRedTransfrom = new Vector4();
		private Vector4 mGreenTransfrom = new Vector4();
		private Vector4 mBlueTransfrom = new Vector4();
		private Vector4 mAlphaTransfrom = new Vector4();
		private Vector4 mOffsetColor = new Vector4();

        public void adjustSaturation(float p_val)
        {
            // Input is clamped to -100..100, and zero leaves the matrix as it is.
            p_val = cleanValue(p_val, 100);
            if (p_val == 0 || float.IsNaN(p_val)) return;
            // Positive values scale three times as hard: 50 gives x = 2.5, -100 gives x = 0, and
            // -1 (set in Awake) gives 0.99.
            float x = 1 + ((p_val > 0) ? 3 * p_val / 100 : p_val / 100);
            float lumR = 0.30860f;
            float lumG = 0.60940f;
            float lumB = 0.08200f;
			// The three weights sum to 1, so x = 1 is identity and x = 0 makes every colour row
			// the same weighted sum, a grey image.
			float[] mMatrix = new float[]{lumR * (1f - x) + x, lumG * (1f - x), lumB * (1f - x), 0f, 0f, 
            lumR * (1f - x), lumG * (1f - x) + x, lumB * (1f - x), 0f, 0f, 
            lumR * (1f - x), lumG * (1f - x), lumB * (1f - x) + x, 0f, 0f, 
            0f, 0f, 0f, 1f, 0f, 
            0f, 0f, 0f, 0f, 1f};
            multiplyMatrix(mMatrix);
        }

       protected void multiplyMatrix(float[] p_matrix) {
           // Replaces mArr with mArr times p_matrix, row by row; each row is copied first so the
           // sums read old values while that row is overwritten.
           float[] arrTemp = new float[LENGTH];

           for (int i = 0; i < 5; i++) {
               for (uint j = 0; j < 5; j++) {
                   arrTemp[j] = mArr[j + (i * 5)];
               }
 
               for (uint j = 0; j < 5; j++) {
                   float val = 0f;
                   for (uint k = 0; k < 5; k++) {
                       // p_matrix[j + k*5] is row k, column j of the argument.
                       val += p_matrix[j + (k * 5)] * arrTemp[k];
                   }
                   mArr[j + (i * 5)] = val;
               }
           }
 
        }


        protected float cleanValue(float p_val, float p_limit) {
            return UnityEngine.Mathf.Min(p_limit, UnityEngine.Mathf.Max(-p_limit, p_val));
        }

		public void reset() {
			for (uint i = 0; i < LENGTH; i++) {
				mArr[i] = IDENTITY_MATRIX[i];
			}
		}

        void Awake()
        {
            mGraphic = GetComponent<Graphic>();
            if (mGraphic != null)
            {
				mMaterial = new Material(Shader.Find ("xm_ui/colormatrix"));
                mGraphic.material = mMaterial;
            }
            saturation = -1;
        }

        public float saturation
        {
            get
            {
                return mSaturation;
            }
            set
            {
                if (Math.Abs(mSaturation - value) < 0)
                    return;

                mSaturation = value;
                ApplyMaterial();
            }

        }

        public void ApplyMaterial()
        {
            if (mMaterial == null)
                return;
            
            // Starting from identity keeps repeated applies from stacking saturation on top of
            // itself.
            reset();

           

            if (mSaturation != 0)
                adjustSaturation(mSaturation);


			// Columns 0 to 3 of each row become that channel's vector, and column 4 of every row
			// becomes the offset.
			mRedTransfrom.x = mArr[0];mRedTransfrom.y = mArr[1];mRedTransfrom.z = mArr[2];mRedTransfrom.w = mArr[3];
		    mGreenTransfrom.x = mArr[5];mGreenTransfrom.y = mArr[6];mGreenTransfrom.z = mArr[7];mGreenTransfrom.w = mArr[8];
		    mBlueTransfrom.x = mArr[10];mBlueTransfrom.y = mArr[11];mBlueTransfrom.z = mArr[12];mBlueTransfrom.w = mArr[13];
		    mAlphaTransfrom.x = mArr[15];mAlphaTransfrom.y = mArr[16];mAlphaTransfrom.z = mArr[17]; mAlphaTransfrom.w = mArr[18];
		    mOffsetColor.x = mArr[4];mOffsetColor.y = mArr[9];mOffsetColor.z = mArr[14]; mOffsetColor.w = mArr[19];
		    
		    mMaterial.SetVector("_RTransform",mRedTransfrom);
		    mMaterial.SetVector("_GTransform",mGreenTransfrom);
		    mMaterial.SetVector("_BTransform",mBlueTransfrom);
		    mMaterial.SetVector("_ATransform",mAlphaTransfrom);
		    mMaterial.SetVector("_OffsetColor",mOffsetColor);
        }
    }
}
