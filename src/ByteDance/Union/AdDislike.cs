/*
 * Wraps an Android-side ad object and forwards dislike calls to it by Java method name through
 * AndroidJavaObject.Call. Instances are created only inside the assembly, which supplies the Java
 * object.
 */
using UnityEngine;

namespace ByteDance.Union
{
    public sealed class AdDislike
    {
        readonly AndroidJavaObject ad;

        /// <summary>
        /// 展示 dislike 弹窗
        /// </summary>
        public void ShowDislikeDialog()
        {
            ad.Call("showDislikeDialog");
        }

        /// <summary>
        /// 设定 dislike 弹窗交互回调
        /// </summary>
        /// <param name="listener">包含了交互事件的回调</param>
        public void SetDislikeInteractionCallback(IDislikeInteractionListener listener)
        {
            // The listener is wrapped in a DislikeInteractionCallback, and that wrapper, not the
            // listener itself, is what Java receives.
            var interactionCallback = new DislikeInteractionCallback(listener);
            ad.Call("setDislikeInteractionCallback", interactionCallback);
        }

        internal AdDislike(AndroidJavaObject ad)
        {
            this.ad = ad;
        }
    }
}
