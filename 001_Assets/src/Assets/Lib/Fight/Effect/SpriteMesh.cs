/*
 * Draws a textured four-vertex quad for fight effects, sharing one hidden template prefab and one
 * material per texture across all instances through static fields. The GameObject and the texture
 * load asynchronously in either order. InitDefault or InitGameObject supplies the object, and
 * SetTexture or SetSprite supplies the image. Each load callback reapplies whatever has already
 * arrived, so the material, size and vertices are set once both exist. Until then, face, colour,
 * size, UV, position, angles, parent and name are only stored, and InitMeshByGameObject applies
 * them. Clear and Reset pool the sprite by hiding its object and blocking texture application
 * while it is recycled.
 */
using UnityEngine;
using lib.callback;
using lib;
using System;
using System.Collections.Generic;
using lib.singleton;
using lib.resource;
using Lib;
using WELDAREX.UI.Component.Data;
using Assets.Lib.resource;

namespace Assets.Lib.Fight.Effect
{
	/// <summary>
	/// 二维图
	/// </summary>
	public class SpriteMesh : IPool
	{
		/// <summary>
		/// Face codes read by ResetVertices. Any value other than FaceUp, FaceLeft or FaceRight,
		/// including FaceDown and 2, takes the default corner layout.
		/// </summary>
		public const int FaceDown = 0;
		public const int FaceUp = 1;
		public const int FaceLeft = 3;
		public const int FaceRight = 4;
		
		public string key {get;set;}
		//---------------------精灵信息-------------------------
		/// <summary>
		/// 默认的MESH文件
		/// </summary>
		protected static GameObject mDefaultMesh = null;
		/// <summary>
		/// 纹理集
		/// </summary>
		static protected Dictionary<string,Material> mTextureMap = new Dictionary<string, Material>();
		/// <summary>
		/// Part of the texture the image occupies, normalized to 0..1. It is the whole texture for
		/// plain textures and the atlas rectangle for sprites; SetUV and ResetSize scale through
		/// it.
		/// </summary>
		protected Rect mTextureRect = new Rect(0,0,1,1);

		/// <summary>
		/// 渲染层级
		/// </summary>
		static protected int RenderQueue = 3000;
		/// <summary>
		/// 序列ID
		/// </summary>
		static protected int mSequenceId = 5;
		/// <summary>
		/// 网格材质
		/// </summary>
		static protected MeshRenderer mQuadMeshRenderer;
		/// <summary>
		/// Template material copied for every new texture. It comes from the default prefab's
		/// renderer or, if still unset, from the first object that is given a texture.
		/// </summary>
		static protected Material mQuadMaterial;
		/// <summary>
		/// MESH对象
		/// </summary>
		protected GameObject m_obj;
		/// <summary>
		/// 父节点
		/// </summary>
		protected Transform mParent;
		/// <summary>
		/// mesh
		/// </summary>
		protected Mesh m_mesh;
		/// <summary>
		/// 精灵
		/// </summary>
		protected Sprite mSprite;
		/// <summary>
		/// Last loaded texture, kept so an object that arrives after the image can still have it
		/// applied.
		/// </summary>
		protected Texture2D mTexture2D;
		/// <summary>
		/// 纹理地址
		/// </summary>
		protected string mUrl;
		/// <summary>
		/// 亮度 [-1,1]
		/// </summary>
		protected float mBrightness = 0;

		/// <summary>
		/// Size passed to SetSize, remembered so InitMesh can apply it once a mesh exists.
		/// </summary>
		protected float mRequestedSize = 1f;
		/// <summary>
		/// 颜色
		/// </summary>
		protected Color mColor = Color.white;
		/// <summary>
		/// 顶点数组
		/// </summary>
		protected Vector3[] mVertices;
		/// <summary>
		/// UV
		/// </summary>
		protected Vector4 mUV = new Vector4(0,0,1,1);
		/// <summary>
		/// 颜色数组
		/// </summary>
		protected Color[] mColors;
		/// <summary>
		/// UV坐标
		/// </summary>
		protected Vector2[] mUVs;
		/// <summary>
		/// 面对方向
		/// </summary>
		protected int mFace;
		/// <summary>
		/// Current edge length of the quad in world units. SetSize scales vertices relative to it,
		/// and ResetSize may replace it with a texture-derived value.
		/// </summary>
		protected float mMeshSize = 1;

		/// <summary>
		/// Height-to-width ratio of the quad; for example, a 200 by 100 pixel image gives 0.5.
		/// </summary>
		protected float mMeshHeightScale = 1;
		/// <summary>
		/// 默认面对方向
		/// </summary>
		protected int mMeshFace = -1;
		/// <summary>
		/// 自动调整大小
		/// </summary>
		protected bool mChangeSizeByTexture = true;
		/// <summary>
		/// 是否被回收
		/// </summary>
		private bool mIsRecycle;
		//---------------------MESH信息-------------------------
		private float mScale = 1;

		/// <summary>
		/// Wanted visibility, kept while there is no object and reapplied after a texture is set.
		/// </summary>
		protected bool mVisible = true;

		/// <summary>
		/// Holds position, angles and parent set while no GameObject exists; InitMeshByGameObject
		/// hands it the object.
		/// </summary>
		protected TempTransform mTempTransform = new TempTransform();

		/// <summary>
		/// Returns at once if an object is already attached. If the default prefab is cached, a
		/// copy is made right away; otherwise the prefab is requested and the object arrives later
		/// in OnLoadedDefaultGameObject.
		/// </summary>
		public void InitDefault()
		{
			if(m_obj!=null)
			{
				return;
			}
			if(mDefaultMesh)
			{
				InitMeshByGameObject(GameObject.Instantiate(mDefaultMesh) as GameObject);
			}
			else
			{
				ResourceManager.instance.GetResourceForPrefab("GameObject/SpriteMesh",OnLoadedDefaultGameObject);
			}
		}
		/// <summary>
		/// Loads a prefab from the given path as this sprite's object instead of the default one.
		/// </summary>
		public void InitGameObject(string _path)
		{
			ResourceManager.instance.GetResourceForPrefab(_path,OnLoadedGameObject);
		}
		private void OnLoadedGameObject(ResourceProxy _resourceProxy)
		{
			this.InitMeshByGameObject(_resourceProxy.GetGameObject());
			// The texture may have finished loading before the object did, so it is applied now.
			if(this.mTexture2D != null)
			{
				this.SetTexture(mTexture2D);
			}
		}
		private void OnLoadedDefaultGameObject(ResourceProxy _resourceProxy)
		{
			// Caches the loaded prefab and its material as the shared template for every later
			// instance, then makes this sprite's own copy and hides the template.
			mDefaultMesh = _resourceProxy.GetGameObject();
			mQuadMeshRenderer = mDefaultMesh.GetComponentInChildren<MeshRenderer>();
			mQuadMaterial = mQuadMeshRenderer.material;
			this.InitMeshByGameObject(GameObject.Instantiate(mDefaultMesh) as GameObject);
			if(this.mTexture2D != null)
			{
				this.SetTexture(mTexture2D);
			}
			Game.HideGameObject(mDefaultMesh);
		}

		//--------------------Texture-------------------
		/// <summary>
		/// 设置纹理地址
		/// </summary>
		public virtual void SetTexture(string _imagePath)
		{
			if(string.IsNullOrEmpty(_imagePath))
			{
				return;
			}
			// Asking again for the current path does nothing, because OnLoadedTexture returns at
			// once on a null proxy.
			if(mUrl == _imagePath)
			{
				this.OnLoadedTexture(null);
				return;
			}
			// The path is stored before the request so the callback can tell whether its result is
			// still wanted.
			mUrl = _imagePath;
			ResourceManager.instance.GetResourceForTexture( _imagePath, OnLoadedTexture);
		}

		/// <summary>
		/// 设置纹理地址
		/// </summary>
		public virtual void SetSprite(string _imagePath)
		{
			if(string.IsNullOrEmpty(_imagePath))
			{
				return;
			}
			if(mUrl == _imagePath)
			{
				// Unlike SetTexture, a repeated path returns without any callback.
				return;
			}
			mUrl = _imagePath;
			ResourceManager.instance.GetResourceForSprite( _imagePath, OnLoadedSprite);
		}

		/// <summary>
		/// 获取纹理地址
		/// </summary>
		public string GetUrl()
		{
			return mUrl;
		}

		/// <summary>
		/// 加载完成
		/// </summary>
		/// <param name="_resourceProxy"></param>
		protected virtual void OnLoadedTexture(ResourceProxy _resourceProxy)
		{
			if(_resourceProxy == null)
			{
				return;
			}
			// A later SetTexture may have changed the path while this load was pending; stale
			// results are ignored.
			if(_resourceProxy.GetResPath()!=this.mUrl)
			{
				return;
			}
			this.mTexture2D = _resourceProxy.GetTexture();
			// A plain texture uses its full area, replacing any sprite rectangle left from an
			// earlier SetSprite, and UVs are rebuilt against it.
			mTextureRect = new Rect(0,0,1,1);
			SetUV(mUV.x,mUV.y,mUV.z,mUV.w);
			if(m_obj!=null)
			{
				SetTexture(mTexture2D);
			}
		}
		/// <summary>
		/// 加载完成
		/// </summary>
		/// <param name="_resourceProxy"></param>
		protected virtual void OnLoadedSprite(ResourceProxy _resourceProxy)
		{
			SpriteProxy _spriteProxy = _resourceProxy as SpriteProxy;
			// Results for a key that is no longer current are dropped.
			if(_spriteProxy.spriteKey != this.mUrl)
			{
				return;
			}
			this.mSprite = _resourceProxy.GetSpriteFromAtlas();
			
			// If the atlas returns no sprite, the previous texture and rectangle stay in use.
			if(this.mSprite != null)
			{
				this.mTexture2D = this.mSprite.texture;
				
				this.mTextureRect = this.mSprite.textureRect;
				// Converts the sprite's pixel rectangle to 0..1; for example, x 64 and width 128
				// in a 256 pixel wide atlas become 0.25 and 0.5.
				this.mTextureRect.x /= this.mTexture2D.width;
				this.mTextureRect.y /= this.mTexture2D.height;
				this.mTextureRect.width /= this.mTexture2D.width;
				this.mTextureRect.height /= this.mTexture2D.height;
			}
			
			if(m_obj!=null)
			{
				SetTexture(mTexture2D);
			}
			SetUV(mUV.x,mUV.y,mUV.z,mUV.w);
		}

		/// <summary>
		/// 设置纹理
		/// </summary>
		private void SetTexture(Texture2D _texture)
		{
			// Checks the field, not the argument; every caller here passes mTexture2D. Nothing is
			// applied while the sprite is recycled.
			if(this.mTexture2D==null)
			{
				return;
			}
			if(mIsRecycle)
			{
				return;
			}
			// Happens when the object came from InitGameObject before any default prefab loaded;
			// this object's material then becomes the shared template.
			if(mQuadMaterial == null)
			{
				mQuadMeshRenderer = this.m_obj.GetComponentInChildren<MeshRenderer>();
				mQuadMaterial = mQuadMeshRenderer.material;
			}
			this.mTexture2D = _texture;
			// Materials are shared per texture, keyed by the texture's string form. Each new one
			// gets its own queue: the first gets 3000 + 5 = 3005 with offset 5 and the next gets
			// 3006, so later textures draw after earlier ones.
			string _key = _texture.ToString();
			Material _mat = null;
			if( mTextureMap.ContainsKey(_key))
			{
				_mat = mTextureMap[_key];
			}
			else
			{
				_mat = GameObject.Instantiate( mQuadMaterial) as Material;
				_mat.SetTexture("_MainTex", _texture);
				_mat.SetInt("_QueueOffset", mSequenceId);
				_mat.renderQueue = RenderQueue + mSequenceId;
				mSequenceId++;
				mTextureMap.Add(_key,_mat);
			}
			m_obj.SetActive(true);

			MeshRenderer _renderer = this.m_obj.GetComponentInChildren<MeshRenderer>();
			// If no renderer is found, it logs, reapplies the stored parent and searches again.
			if(_renderer == null)
			{
				Debug.LogError("SpriteMesh 中 没有 MeshRenderer");
				this.SetParent(this.mParent);
				_renderer = this.m_obj.GetComponentInChildren<MeshRenderer>();
			}
			_renderer.sharedMaterial = _mat;
			// Size and vertices are rebuilt for the new texture's dimensions.
			this.ResetSize();
			this.ResetVertices();
			this.SetVisible(mVisible);
		}
		/// <summary>
		/// 显示节点
		/// </summary>
		public void Show()
		{
			this.SetVisible(true);
		}
		/// <summary>
		/// 隐藏节点
		/// </summary>
		public void Hide()
		{
			this.SetVisible(false);
		}
		/// <summary>
		/// 设置显示和隐藏
		/// </summary>
		/// <param name="_vis"></param>
		protected virtual void SetVisible(bool _vis)
		{
			this.mVisible = _vis;

			if(m_obj!=null)
			{
				m_obj.SetActive(_vis);
			}
		}

		/// <summary>
		/// 重设大小
		/// </summary>
		protected virtual void ResetSize()
		{
			if(this.mTexture2D == null)
			{
				return;
			}
			float _size = mMeshSize;
			// With texture sizing, 50 pixels make one unit, so a 200 by 100 pixel image gives size
			// 4 and height scale 0.5. Otherwise the current mesh size is kept.
			if(this.mChangeSizeByTexture)
			{
				_size = this.mTexture2D.width * this.mTextureRect.width / 50f;
				this.mMeshHeightScale = (this.mTexture2D.height * this.mTextureRect.height) / (this.mTexture2D.width * this.mTextureRect.width) ;
			}

			// Vertices are rebuilt here only when the size changed; a change in height scale alone
			// waits for the caller's ResetVertices.
			if(_size != this.mMeshSize)
			{
				this.mMeshSize = _size;
				ResetVertices();
			}
			this.mMeshSize = _size;
		}

		/// <summary>
		/// Only stores the ratio; it takes effect on the next ResetVertices.
		/// </summary>
		protected void SetHeightScale(float _heightScale)
		{
			this.mMeshHeightScale = _heightScale;
		}

		private string m_name = null;

		/// <summary>
		/// Kept so it can be given to the object when that object arrives later.
		/// </summary>
		public string name
		{
			get{return m_name;}
			set
			{
				this.m_name = value;
				if(this.m_obj!=null && !string.IsNullOrEmpty(this.name))
				{
					this.m_obj.name = this.name;
				}
			}
		}

		//-------------------Mesh-------------------------------
		/// <summary>
		/// 生成Mesh对象
		/// </summary>
		public void InitMeshByGameObject(GameObject _gameObject)
		{
			this.m_obj = _gameObject;
			
			if(!string.IsNullOrEmpty(this.m_name))
			{
				this.m_obj.name = this.m_name;
			}
			mTempTransform.SetGameObject(this.m_obj);
			// The mesh comes from the first MeshFilter found in the object or its children.
			MeshFilter _filter = this.m_obj.GetComponentInChildren<MeshFilter>();
			
			this.InitMesh(_filter.mesh);
			this.SetVisible(mVisible);
			// An object arriving after Clear is hidden straight away.
			if(mIsRecycle)
			{
				Game.HideGameObject(this.m_obj);
			}
		}

		/// <summary>
		/// 初始化MESH
		/// </summary>
		/// <param name="_mesh"></param>
		protected void InitMesh(Mesh _mesh)
		{
			this.m_mesh = _mesh;
			//根据对象的Vertex数量是进行初始化
			this.mVertices = this.m_mesh.vertices;
			if(this.mVertices.Length!=4)
			{
				Debug.LogError("Error  Mesh的顶点数量为:" + this.mVertices.Length);
			}
			// Replays, in this order, the settings stored before the mesh existed, then lays out
			// the vertices once more.
			this.SetFace(this.mFace);
			this.SetColor(mColor);
			this.SetSize(mRequestedSize);
			this.SetUV(mUV.x,mUV.y,mUV.z,mUV.w);
			this.ResetVertices();
		}


		/// <summary>
		/// 设置面对方向
		/// </summary>
		public void SetFace(int _face)
		{
			mFace = _face;
			if(mVertices == null)
			{
				return;
			}
			if(mVertices.Length!=4)
			{
				return;
			}
			// mMeshFace starts at -1, so the first call with a mesh always lays out the vertices;
			// later calls with the same face are skipped.
			if(this.mMeshFace == this.mFace)
			{
				return;
			}
			this.ResetVertices();
			this.mMeshFace = this.mFace;
		}

		protected void ResetVertices()
		{
			if(mVertices == null)
			{
				return;
			}
			if(mVertices.Length!=4)
			{
				return;
			}
			// Half-width is mesh size times scale over two, and half-height is that times the
			// height scale. Size 4, scale 1 and height scale 0.5 give x in -2..2 and y in -1..1.
			float _halfSize = mMeshSize * 0.5f * this.mScale;
			float _WSize = this.mMeshHeightScale * _halfSize;

			// Each face puts the four corners at different vertex indices, while SetUV fixes each
			// index's UV corner, so the image appears turned or mirrored per face.
			if(this.mFace == SpriteMesh.FaceLeft)
			{
				SetVertice(3,-_halfSize,_WSize,0);
				SetVertice(1,_halfSize,_WSize,0);
				SetVertice(0,-_halfSize,-_WSize,0);
				SetVertice(2,_halfSize,-_WSize,0);
			}
			else if(this.mFace == SpriteMesh.FaceRight)
			{
				SetVertice(2,-_halfSize,_WSize,0);
				SetVertice(0,_halfSize,_WSize,0);
				SetVertice(1,-_halfSize,-_WSize,0);
				SetVertice(3,_halfSize,-_WSize,0);
			}
			else if(this.mFace == SpriteMesh.FaceUp)
			{
				SetVertice(0,-_halfSize,_WSize,0);
				SetVertice(3,_halfSize,_WSize,0);
				SetVertice(2,-_halfSize,-_WSize,0);
				SetVertice(1,_halfSize,-_WSize,0);
			}
			else
			{
				SetVertice(1,-_halfSize,_WSize,0);
				SetVertice(2,_halfSize,_WSize,0);
				SetVertice(3,-_halfSize,-_WSize,0);
				SetVertice(0,_halfSize,-_WSize,0);
			}
			m_mesh.vertices = mVertices;
		}

		/// <summary>
		/// 设置某顶点位置
		/// </summary>
		protected void SetVertice(int _index,float _x,float _y,float _z)
		{
			Vector3 _pos = mVertices[_index];
			_pos.x = _x;
			_pos.y = _y;
			_pos.z = _z;
			mVertices[_index] = _pos;
		}
		/// <summary>
		/// 设置颜色
		/// </summary>
		public void SetColor(Color _color)
		{
			mColor = _color;

			if(mVertices == null)
			{
				return;
			}
			// Allocated once, sized to the vertex count at that time.
			if(mColors == null)
			{
				mColors = new Color[mVertices.Length];
			}
			// Brightness is added to red, green and blue but not to alpha, so a 0.5 grey with
			// brightness 0.2 becomes 0.7.
			_color = new Color(_color.r + this.mBrightness,_color.g + this.mBrightness,_color.b + this.mBrightness,_color.a);
			for(int i=0;i<mColors.Length;i++)
			{
				mColors[i] = _color;
			}
			m_mesh.colors = mColors;
		}
		

		/// <summary>
		/// 亮度[-1~1]
		/// </summary>
		public float brightness
		{
			get
			{
			return mBrightness;
			}
			set
			{
			// Recolours only when the value changes.
			if(this.mBrightness == value)
			{
			return;
			}
				this.mBrightness = value;
				this.SetColor(this.mColor);
			}
		}

		public Color color
		{
			get
			{
				return mColor;
			}
		}
		/// <summary>
		/// 透明度
		/// </summary>
		/// <param name="_alpha"></param>
		public void SetAlpha(float _alpha)
		{
			mColor.a = _alpha;
			this.SetColor(mColor);
		}

		/// <summary>
		/// 设置大小
		/// </summary>
		public void SetSize(float _size)
		{
			this.mRequestedSize = _size;
			if(mVertices == null)
			{
				return;
			}

			for ( int i=0;i<mVertices.Length;i++)
			{
				// Scales vertices by the ratio of new size to current size; going from size 1 to 2
				// doubles every position.
				mVertices[i] = mVertices[i]/this.mMeshSize * _size;
			}
			this.mMeshSize = _size;
			m_mesh.vertices = mVertices;
		}
		/// <summary>
		/// 重设UV
		/// </summary>
		public void SetUV(float _x,float _y,float _width,float _height)
		{
			mUV.x = _x;
			mUV.y = _y;
			mUV.z = _width;
			mUV.w = _height;
			if(mVertices == null)
			{
				return;
			}
			if(mVertices.Length!=4)
			{
				return;
			}
			if(mUVs == null)
			{
				mUVs = new Vector2[mVertices.Length];
			}
			
			// Maps the requested 0..1 region into the texture rectangle. With rect x 0.25 and
			// width 0.5, a full 0..1 request covers u 0.25 to 0.75.
			_x = _x * this.mTextureRect.width + this.mTextureRect.x;
			_y = _y * this.mTextureRect.height + this.mTextureRect.y;
			_width *= this.mTextureRect.width;
			_height *= this.mTextureRect.height;
			
			// Index 0 gets the lower-left UV, 1 upper-right, 2 lower-right and 3 upper-left;
			// ResetVertices places positions around this.
			mUVs[0] = new Vector2(_x,_y);
			mUVs[1] = new Vector2(_x + _width,_y + _height);
			mUVs[2] = new Vector2(_x + _width ,_y);
			mUVs[3] = new Vector2(_x,_y + _height);
			m_mesh.uv = mUVs;

		}

		#region ----------------IPOOL------------------
		/// <summary>
		/// Taken from the pool: texture application is allowed again and the object is shown.
		/// </summary>
		public virtual void Reset()
		{
			this.mIsRecycle = false;
			this.SetVisible(true);
		}
		/// <summary>
		/// Returned to the pool: the object is hidden, and SetTexture does nothing until Reset.
		/// </summary>
		public virtual void Clear()
		{
			this.mIsRecycle = true;
			if(m_obj!=null)
			{
				Game.HideGameObject(this.m_obj);
			}
			this.SetVisible(false);
		}

		/// <summary>
		/// Destroys only the GameObject; the shared materials and template stay cached.
		/// </summary>
		public void Destroy()
		{
			UnityEngine.Object.Destroy(m_obj);
		}
		/// <summary>
		/// 设置大小
		/// </summary>
		/// <param name="_scale"></param>
		public void SetScale(float _scale)
		{
			// Scale multiplies into the vertex layout without changing mMeshSize.
			if(this.mScale == _scale)
			{
				return;
			}
			this.mScale = _scale;
			this.ResetVertices();
		}

		/// <summary>
		/// 设置位置
		/// </summary>
		/// <param name="_position"></param>
		public void SetPosition(Vector3 _position)
		{
			// Without an object, the value is held in mTempTransform until one arrives.
			if(this.m_obj == null)
			{
				this.mTempTransform.localPosition = _position;
				return;
			}
			m_obj.transform.localPosition = _position;
		}

		/// <summary>
		/// 设置角度
		/// </summary>
		/// <param name="_position"></param>
		public void SetEulerAngles(Vector3 _position)
		{
			if(this.m_obj == null)
			{
				this.mTempTransform.eulerAngles = _position;
				return;
			}
			m_obj.transform.eulerAngles = _position;
		}

		public void SetParent(Transform _parent)
		{
			// Also kept in mParent so SetTexture can reapply it in its renderer retry.
			this.mParent = _parent;
			if(this.m_obj == null)
			{
				this.mTempTransform.parent = _parent;
				return;
			}
			this.m_obj.transform.SetParent(_parent);
		}

		/// <summary>
		/// Local position, read from the cache while no object exists.
		/// </summary>
		public Vector3 position
		{
			get{
				if(this.m_obj != null)
				{
					return this.m_obj.transform.localPosition;
				}
				return this.mTempTransform.localPosition;
			}
		}

		/// <summary>
		/// Null until the object has loaded.
		/// </summary>
		public Transform transform
		{
			get{
				if(this.m_obj != null)
				{
					return this.m_obj.transform;
				}
				return null;
			}
		}
		#endregion
	}
}
