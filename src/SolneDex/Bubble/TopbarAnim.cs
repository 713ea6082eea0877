/*
 * Plays the top status bar's slide-in and slide-out clips on a Unity Animation. The feature
 * overload of play ignores masks this bar does not own or that carry FullPlay or ShowPanels, and
 * maps isShow to TopbarAnim or TopBarOut. The type overload starts a clip only when none is
 * tracked and the bar is not already in the target state. updateAnim, once the tracked clip stops,
 * reports onCompleted with the Up direction and hidden flag, deactivates the bar after a hide, and
 * clears the tracked clip. init must run first so the bar starts hidden and inactive.
 */
using UnityEngine;

namespace SolneDex.Bubble
{

    public class TopbarAnim : StatusBarAnim
    {
        #region member

        //top bar动画播放器
        public Animation animationTopbar;

        #endregion

        #region internal method
        public override int directionMask
        {
            get
            {
                return (int)StatusBarAnimEvent.Direction.Up;
            }
        }
        public override void init()
        {
            if (animationTopbar == null)
            {

                // The code falls back to an Animation on the same object. If there is none, it
                // returns early, leaving the hidden flag and active state unchanged.
                animationTopbar = GetComponent<Animation>();
                if (animationTopbar == null)
                {
                    return;
                }
            }
            _isHid = true;
            //播放的动画类型
            curAnimType = null;

            gameObject.SetActive(false);
        }

        public override bool isPlaying()
        {
            // A non-null curAnimType marks a clip that play started and updateAnim has not yet
            // finished.
            return curAnimType != null && animationTopbar.IsPlaying(curAnimType);

        }

        //播放动画
        public override void play(StatusBarAnimType.Type type)
        {
            if (type == StatusBarAnimType.Type.TopBarOut
                || type == StatusBarAnimType.Type.TopbarAnim)
            {
                //如果现在动画显示状态，跟播出状态的动画相同的话就不会有动画播放
                if ((type == StatusBarAnimType.Type.TopBarOut && gameObject.activeSelf == false)
                    || (type == StatusBarAnimType.Type.TopbarAnim && gameObject.activeSelf == true))
                {
                    return;
                }

                string animType = StatusBarAnimType.TypeToName(type);
                // A request made while a clip is still tracked is dropped, not queued.
                if (curAnimType == null && animationTopbar.IsPlaying(animType) == false)
                {
                    gameObject.SetActive(true);

                    animationTopbar.Play(animType);

                    curAnimType = animType;
                    // This records the state the bar will be in once the clip ends; updateAnim
                    // uses it to decide whether to deactivate.
                    _isHid = type == StatusBarAnimType.Type.TopBarOut;
                }
            }
        }


        //播放动画
        public override void play(int feature, bool isShow)
        {
            if (!isOwn(feature))
            {
                return;
            }
            bool isFullPlay = (feature & (int)StatusBarAnimEvent.Feature.FullPlay) != 0;
            bool isShowPanels = (feature & (int)StatusBarAnimEvent.Feature.ShowPanels) != 0;
            
            // Even when this bar owns the feature, the FullPlay and ShowPanels flags make this
            // overload do nothing.
            if (isFullPlay || isShowPanels)
            {
                return;
            }

            StatusBarAnimType.Type animationType = StatusBarAnimType.Type.TopBarOut;

            if (isShow)
            {
                animationType = StatusBarAnimType.Type.TopbarAnim;
            }
            play(animationType);
        }
        protected override void updateAnim()
        {

            //当前有动画并且没有播放动画时处理动画播放完成后的事件
            if (curAnimType != null && !isPlaying())
            {
                //动画播放完成 
                //表示top bar动画播放完以后的操作
                if (onCompleted != null)
                {
                    onCompleted(directionMask, _isHid);
                }

                // Both clips activate the object when they start, and only a finished hide clip
                // turns it off here, so the slide-out can be seen while it plays.
                if (_isHid)
                {
                    //复原成隐藏状态
                    gameObject.SetActive(false);
                }


                // Clearing the tracked clip lets the next play request start a new animation.
                curAnimType = null;

            }

        }

        #endregion


    }

}
