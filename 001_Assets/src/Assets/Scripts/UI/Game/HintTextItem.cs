/*
 * A pooled, self-animating line of hint text that HintSequence stacks in one container. The prefab
 * loads through a callback. Until it arrives, text, color, visibility, parent and position are
 * buffered in fields and in the temporary rect holder, and OnGetGameObject applies them. Each
 * Update advances progress by frame time through a state machine: fade in low, hold, slide up,
 * hold high, fade out. CheCurPos then turns the state and progress into position and alpha. The
 * neighbour flags set by HintSequence decide when a line moves up, and the owning sequence's
 * queued count sets the pace.
 */
namespace Assets.Scripts.UI.Game
{
    using Assets.Lib.Fight.Manager;
    using Assets.Lib.resource;
    using lib.callback;
    using lib.resource;
    using lib.singleton;
    using UnityEngine;
    using UnityEngine.UI;
    using WELDAREX.UI.Component.Data;

    public class HintTextItem : WELDAREX.UI.Component.Data.IPool
    {
        private string mContent;
        private UnityEngine.GameObject mObj;
        /// <summary>
        /// Set each frame by HintSequence: whether another line follows this one, either later in
        /// the list or still queued.
        /// </summary>
        private bool mHasNext;
        /// <summary>
        /// Set each frame by HintSequence: whether an earlier line in the list is still in a
        /// visible state.
        /// </summary>
        private bool mHasPre;
        private HintState mCurState;
        private Color mColor;
        /// <summary>
        /// Buffered visibility, applied to mObj once the prefab arrives.
        /// </summary>
        private bool mIsActive = true;
        /// <summary>
        /// Progress through the current state, from 0 up to 1, or up to 2 in the hold states;
        /// ChangeState zeroes it.
        /// </summary>
        public float progress;
        /// <summary>
        /// Lower and upper slots, 38 units apart vertically.
        /// </summary>
        private static Vector3 downPos = new Vector3(0f, 220f, 0f);
        private static Vector3 upPos = new Vector3(0f, 258f, 0f);
        private RectTransform mRectTransform;
        private HintTextSequence mSequence;
        private Assets.Lib.resource.TempRectTransform mTempRectTransform = new Assets.Lib.resource.TempRectTransform();
        private UnityEngine.UI.Text mText;

        /// <summary>
        /// The prefab request completes in OnGetGameObject. Until then mCurState is AppearUp, the
        /// enum's zero value, unless Reset sets Appear first.
        /// </summary>
        public HintTextItem()
        {
            ResourceManager.instance.GetResourceForPrefab("UI/HintText", new lib.callback.Callback<ResourceProxy>(this.OnGetGameObject));
        }

        private void CheCurPos()
        {
            switch (this.mCurState)
            {
                case HintState.AppearUp:
                    this.SetPosition(upPos);
                    this.SetColor(new Color(1f, 1f, 1f, this.progress));
                    break;

                case HintState.Appear:
                    this.SetPosition(downPos);
                    this.SetColor(new Color(1f, 1f, 1f, this.progress));
                    break;

                case HintState.DownShow:
                    this.SetPosition(downPos);
                    this.SetColor(new Color(1f, 1f, 1f, 1f));
                    break;

                case HintState.GoUp:
                    // Slides from y 220 to y 258; for example, progress 0.5 gives y 239.
                    this.SetPosition(downPos + ((upPos - downPos) * this.progress));
                    this.SetColor(new Color(1f, 1f, 1f, 1f));
                    break;

                case HintState.UpShow:
                    this.SetPosition(upPos);
                    this.SetColor(new Color(1f, 1f, 1f, 1f));
                    break;

                case HintState.Disappear:
                    // Keeps rising a further 38 units, reaching y 296 at progress 1, while alpha
                    // falls to 0.
                    this.SetPosition(upPos + ((upPos - downPos) * this.progress));
                    this.SetColor(new Color(1f, 1f, 1f, 1f - this.progress));
                    break;

                case HintState.DisappearDown:
                    // Fades out while rising from the lower slot toward the upper one.
                    this.SetPosition(downPos + ((upPos - downPos) * this.progress));
                    this.SetColor(new Color(1f, 1f, 1f, 1f - this.progress));
                    break;

                case HintState.Destroy:
                    // Only hides the line; HintSequence checks isDestroy and handles removal and
                    // recycling.
                    this.SetActive(false);
                    break;
            }
        }

        public void Clear()
        {
            this.SetActive(false);
            this.mTempRectTransform.SetGameObject(this.mRectTransform);
        }

        /// <summary>
        /// Every transition restarts progress at 0, so each state's threshold is measured from that
        /// state's start.
        /// </summary>
        private void ChangeState(HintState _state)
        {
            this.mCurState = _state;
            this.progress = 0f;
        }

        public void Destroy()
        {
            // Hands the item back to the pool; HintSequence removes it from its own list
            // separately.
            ObjectPool.Recycle<HintTextItem>(this);
        }

        /// <summary>
        /// Applies everything buffered before the load: the stored text, the real RectTransform
        /// passed to mTempRectTransform (where the parent and position were buffered), then the
        /// color and visibility.
        /// </summary>
        private void OnGetGameObject(ResourceProxy _resourceProxy)
        {
            this.mObj = _resourceProxy.GetGameObject();
            this.mText = this.mObj.transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>();
            this.mRectTransform = this.mObj.GetComponent<RectTransform>();
            this.mText.text = this.mContent;
            this.mTempRectTransform.SetGameObject(this.mRectTransform);
            this.SetColor(this.mColor);
            this.SetActive(this.mIsActive);
        }

        /// <summary>
        /// Restarts a reused item at the normal fade-in at the lower slot and shows it.
        /// </summary>
        public void Reset()
        {
            this.mCurState = HintState.Appear;
            this.SetActive(true);
        }

        public void SetActive(bool _active)
        {
            this.mIsActive = _active;
            if (this.mObj != null)
            {
                this.mObj.SetActive(this.mIsActive);
            }
        }

        public void SetColor(Color _color)
        {
            this.mColor = _color;
            if (this.mText != null)
            {
                this.mText.color = _color;
            }
        }

        public void SetHasNext(bool _has)
        {
            this.mHasNext = _has;
        }

        public void SetHasPre(bool _has)
        {
            this.mHasPre = _has;
        }

        /// <summary>
        /// Before the load the parent is buffered; after it the object is reparented and its scale
        /// set back to 1. A null parent is ignored.
        /// </summary>
        public void SetParent(UnityEngine.GameObject _parent)
        {
            if (_parent != null)
            {
                if (this.mObj != null)
                {
                    this.mObj.transform.SetParent(_parent.transform);
                    this.mObj.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                else
                {
                    this.mTempRectTransform.parent = _parent.transform;
                }
            }
        }

        private void SetPosition(Vector3 _position)
        {
            if (this.mObj != null)
            {
                this.mRectTransform.anchoredPosition = _position;
            }
            else
            {
                this.mTempRectTransform.anchoredPosition = _position;
            }
        }

        public void SetSequence(HintTextSequence _sequence)
        {
            this.mSequence = _sequence;
        }

        public void SetText(string _text)
        {
            if (this.mText == null)
            {
                this.mContent = _text;
            }
            else
            {
                this.mText.text = _text;
            }
        }

        /// <summary>
        /// The 0.1 s phases add deltaTime/0.1/speed and the hold phases add deltaTime/0.5/speed.
        /// With nothing queued, speed is 3, so a fade takes 0.3 s and a hold reaching 2 takes 3 s.
        /// With more than five queued, speed 0.5 cuts these to 0.05 s and 0.5 s.
        /// </summary>
        public void Update()
        {
            switch (this.mCurState)
            {
                case HintState.AppearUp:
                    this.progress += UnityEngine.Time.deltaTime / 0.1f / ((float) this.speed);
                    if (this.progress > 1f)
                    {
                        this.ChangeState(HintState.UpShow);
                    }
                    break;

                case HintState.Appear:
                    this.progress += UnityEngine.Time.deltaTime / 0.1f / ((float) this.speed);
                    if (this.progress > 1f)
                    {
                        this.ChangeState(HintState.DownShow);
                    }
                    break;

                case HintState.DownShow:
                    this.progress += UnityEngine.Time.deltaTime / 0.5f / ((float) this.speed);
                    // A leading line that gains a follower moves up at once to free the lower
                    // slot. If progress also passed 2 in the same frame, the check below overrides
                    // this with DisappearDown.
                    if (this.mHasNext && !this.mHasPre)
                    {
                        this.ChangeState(HintState.GoUp);
                    }
                    if (this.progress > 2f)
                    {
                        this.ChangeState(HintState.DisappearDown);
                    }
                    break;

                case HintState.GoUp:
                    this.progress += UnityEngine.Time.deltaTime / 0.1f / ((float) this.speed);
                    if (this.progress > 1f)
                    {
                        this.ChangeState(HintState.UpShow);
                    }
                    break;

                case HintState.UpShow:
                    this.progress += UnityEngine.Time.deltaTime / 0.5f / ((float) this.speed);
                    // A lone top line holds until progress 2; with a follower it leaves after
                    // progress 1, in half the time.
                    if (!this.mHasNext)
                    {
                        if (this.progress > 2f)
                        {
                            this.ChangeState(HintState.Disappear);
                        }
                    }
                    else if (this.progress > 1f)
                    {
                        this.ChangeState(HintState.Disappear);
                    }
                    break;

                case HintState.Disappear:
                    this.progress += UnityEngine.Time.deltaTime / 0.1f / ((float) this.speed);
                    if (this.progress > 1f)
                    {
                        this.ChangeState(HintState.Destroy);
                    }
                    break;

                case HintState.DisappearDown:
                    this.progress += UnityEngine.Time.deltaTime / 0.1f / ((float) this.speed);
                    if (this.progress > 1f)
                    {
                        this.ChangeState(HintState.Destroy);
                    }
                    break;
            }
            // Position and color are refreshed every frame, including the frame a state changes.
            this.CheCurPos();
        }

        /// <summary>
        /// True in every state before the fade-out states; HintSequence counts these to limit how
        /// many lines show at once.
        /// </summary>
        public bool isAppear
        {
            get
            {
                return ((((this.mCurState != HintState.Destroy) && (this.mCurState != HintState.DisappearDown)) && (this.mCurState != HintState.Disappear)));
            }
        }

        public bool isDestroy
        {
            get
            {
                return (this.mCurState == HintState.Destroy);
            }
        }

        /// <summary>
        /// More queued hints give a smaller divisor and so faster animation: more than 5 gives 0.5,
        /// 4 or 5 gives 1, 1 to 3 gives 2, and none gives 3. This needs mSequence set, which
        /// HintSequence does before the first Update.
        /// </summary>
        private float speed
        {
            get
            {
                if (this.mSequence.nextHintCount > 5)
                {
                    return 0.5f;
                }
                if (this.mSequence.nextHintCount > 3)
                {
                    return 1f;
                }
                if (this.mSequence.nextHintCount > 0)
                {
                    return 2f;
                }
                return 3f;
            }
        }

        private enum HintState
        {
            AppearUp,
            Appear,
            DownShow,
            UpShow,
            GoUp,
            Disappear,
            DisappearDown,
            Destroy
        }
    }
}
