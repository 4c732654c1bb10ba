using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// banner的大小
    /// 目前参考的Admob的定义
    /// https://developers.google.com/admob/unity/quick-start
    /// </summary>
    public interface IBannerHandler
    {
        /// <summary>
        /// Size is in pixels, not density-independent units.
        /// </summary>
        Vector2 GetBannerSizeInPixel();    
    }
}
