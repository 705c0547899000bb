/*
 * Wraps a UI Image so it can show a sprite loaded by name through ResourceManager and optionally
 * resize the Image when the sprite arrives. Callers set the sizing mode, scale, hide-until-loaded
 * and a completion callback, then call SetSprite. The asynchronous result is applied in
 * LoadSpriteEnd only if its name is still the latest request in m_spriteName. Sizing fields are
 * read when the load finishes, so changes made before then still take effect.
 */
using lib.callback;
using lib.resource;
using lib.singleton;
using UnityEngine;
using UnityEngine.UI;

namespace lib.sprite
{
    public class UISpriteItem
    {
        private Image m_img;
        private string m_spriteName = null;
        /// <summary>
        /// Sprite the Image held at construction; SetSprite restores it when given a null or empty
        /// name.
        /// </summary>
        private Sprite m_origionSprite = null;
        private bool m_changeSize = false;
        private lib.callback.Callback loadCompleteCallback;

        public enum ChangeSizeType
        {
            IMAGE_SIZE, //用图片本身大小替换Image大小
            MAX_LIMIT,  //设置图片最大显示范围
            LIMIT_WIDTH,    //限定宽度
            LIMIT_HEIGHT,   //限定高度
        }
        private ChangeSizeType m_changeSizeType;
        private Vector2 m_limitSize;

        /// <summary>
        /// 设置后的倍率，某些情况下会被使用
        /// </summary>
        private float m_scale = 1f;

        private bool m_hideBeforeLoad;
        
        /// <summary>
        /// Captures the Image's current sprite as the fallback for empty names.
        /// </summary>
        public UISpriteItem(Image _img)
        {
            if (_img == null)
            {
                Debug.LogError("出现Image为空的情况！");
            }
            m_img = _img;
            m_origionSprite = m_img.sprite;
        }

        public void SetLoadCompleteCallback(Callback _callback)
        {
            loadCompleteCallback = _callback;
        }

        /// <summary>
        /// Sets the color to transparent white; the next completed load sets opaque white, so any
        /// earlier tint is replaced.
        /// </summary>
        public void HideBeforeLoad()
        {
            m_hideBeforeLoad = true;
            m_img.color = new Color(1f, 1f, 1f, 0f);
        }


        /// <summary>
        /// 设置是否开启等比调整图片，调整模式为默认图片大小（可直接计算完毕，避免二次创建GPU数据）
        /// </summary>
        /// <param name="_changeSize"></param>
        public void SetChangeSize(bool _changeSize)
        {
            // Each sizing setter overwrites the mode chosen by the others, so the last call wins.
            this.m_changeSize = _changeSize;
            this.m_changeSizeType = ChangeSizeType.IMAGE_SIZE;
        }

        /// <summary>
        /// 单独设置缩放，对于模式为IMAGE_SIZE无影响的
        /// </summary>
        /// <param name="_scale"></param>
        public void SetScale(float _scale)
        {
            // In LoadSpriteEnd only the IMAGE_SIZE branch multiplies by this value; the limit
            // modes ignore it.
            this.m_scale = _scale;
        }

        /// <summary>
        /// 设置调整模式为最大限制（宽高均不超过限定值，只有超出才调整大小）
        /// </summary>
        /// <param name="_limitSize"></param>
        public void LimitMax(Vector2 _limitSize)
        {
            m_changeSize = true;
            m_changeSizeType = ChangeSizeType.MAX_LIMIT;
            m_limitSize = _limitSize;
        }

        /// <summary>
        /// 调整模式为只限定宽度
        /// </summary>
        /// <param name="_width"></param>
        public void LimitWidth(float _width)
        {
            m_changeSize = true;
            m_changeSizeType = ChangeSizeType.LIMIT_WIDTH;
            // The zero height is never read, because the LIMIT_WIDTH branch uses only the x
            // component.
            m_limitSize = new Vector2(_width, 0f);
        }

        /// <summary>
        /// 调整模式为只限定高度
        /// </summary>
        /// <param name="_height"></param>
        public void LimitHeight(float _height)
        {
            m_changeSize = true;
            m_changeSizeType = ChangeSizeType.LIMIT_HEIGHT;
            m_limitSize = new Vector2(0f, _height);
        }

        public RectTransform rectTransform
        {
            get
            {
                return m_img.GetComponent<RectTransform>();
            }
        }

        public GameObject gameObject
        {
            get
            {
                return m_img.gameObject;
            }
        }
        public Image image
        {
            get
            {
                return m_img;
            }
        }

        /// <summary>
        /// 设置Image展现的Sprite
        /// </summary>
        /// <param name="_name"></param>
        public void SetSprite(string _name)
        {
            // Storing the empty name also makes any pending load for an earlier name fail the
            // match check, so it is dropped.
            if(string.IsNullOrEmpty(_name))
            {
                m_img.sprite = m_origionSprite;
                m_spriteName = _name;
                return;
            }
            // Repeating the current name does nothing, even while its load is still pending.
            if(m_spriteName == _name)
            {
                return;
            }
            m_spriteName = _name;
           
            // Captured copy lets the callback drop superseded results: after SetSprite("a") then
            // SetSprite("b"), a late result for "a" no longer matches and is ignored.
            string requestedName = m_spriteName;
            ResourceManager.instance.GetResourceForSprite(m_spriteName, _proxy =>
            {
                if(requestedName == m_spriteName)
                {
                    LoadSpriteEnd(_proxy);
                }
            });
        }

        /// <summary>
        /// When resizing is on, sets a 100 by 100 size whatever the mode.
        /// </summary>
        private void SetLoadingSprite()
        {
            if(m_changeSize)
            {
                switch(m_changeSizeType)
                {
                    case ChangeSizeType.IMAGE_SIZE:
                        m_img.rectTransform.sizeDelta = new Vector2(100, 100);
                        break;
                    case ChangeSizeType.LIMIT_HEIGHT:
                        m_img.rectTransform.sizeDelta = new Vector2(100, 100);
                        break;
                    case ChangeSizeType.LIMIT_WIDTH:
                        m_img.rectTransform.sizeDelta = new Vector2(100, 100);
                        break;
                    case ChangeSizeType.MAX_LIMIT:
                        m_img.rectTransform.sizeDelta = new Vector2(100, 100);
                        break;
                }
            }
        }

        private void LoadSpriteEnd(ResourceProxy _resourceProxy)
        {
            Sprite sp = _resourceProxy.GetSpriteFromAtlas();
            // Returns early if the Image was destroyed during loading; the completion callback is
            // then not invoked.
            if(m_img.IsDestroyed())
            {
                return;
            }
            if(m_hideBeforeLoad)
            {
                m_hideBeforeLoad = false;
                m_img.color = new Color(1f, 1f, 1f, 1f);
            }
            
            m_img.sprite = sp;

            if(m_changeSize)
            {
                switch (m_changeSizeType)
                {
                    case ChangeSizeType.IMAGE_SIZE:
                        {
                            // Native pixel size, then scaled: a 64x32 sprite with m_scale 2
                            // becomes 128x64.
                            m_img.SetNativeSize();
                            m_img.rectTransform.sizeDelta = new Vector2(m_img.rectTransform.sizeDelta.x * m_scale, m_img.rectTransform.sizeDelta.y * m_scale);
                        }
                        break;
                    case ChangeSizeType.LIMIT_HEIGHT:
                        {
                            // Height fixed, width keeps the aspect: limit 50 with a 200x100 sprite
                            // gives ratio 0.5 and 100x50.
                            float ratio = m_limitSize.y / sp.rect.height;
                            m_img.rectTransform.sizeDelta = new Vector2(sp.rect.width * ratio, sp.rect.height * ratio);
                        }
                        break;
                    case ChangeSizeType.LIMIT_WIDTH:
                        {
                            float ratio = m_limitSize.x / sp.rect.width;
                            m_img.rectTransform.sizeDelta = new Vector2(sp.rect.width * ratio, sp.rect.height * ratio);
                        }
                        break;
                    case ChangeSizeType.MAX_LIMIT:
                        {
                            float ratio = 1f;
                            // Cross-multiplication compares aspect ratios without dividing; the
                            // side that overflows more binds. Limit 100x100 and sprite 400x200:
                            // 40000 > 20000, so ratio 0.25 gives 100x50.
                            if (sp.rect.width * m_limitSize.y > m_limitSize.x * sp.rect.height)
                            {
                                ratio = m_limitSize.x / sp.rect.width;
                            }
                            else
                            {
                                ratio = m_limitSize.y / sp.rect.height;
                            }
                            // Clamping to 1 means the image is only shrunk: a 50x40 sprite in a
                            // 100x100 limit stays 50x40.
                            ratio = Mathf.Min(ratio, 1f);

                            m_img.rectTransform.sizeDelta = new Vector2(sp.rect.width * ratio, sp.rect.height * ratio);
                        }
                        break;
                }
            }

            // Runs after sizing, so the callback sees the final sprite and size.
            if (loadCompleteCallback != null)
            {
                loadCompleteCallback.Invoke();
            }
        }
    }
}
