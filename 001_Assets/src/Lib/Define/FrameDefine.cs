/*
 * Frame-timing constants: server and client thresholds mirrored in sign, plus the tick rate and
 * its interval.
 */
namespace Lib.Define
{
    public class FrameDefine
    {
        public const int SERVER_FAST_FRAME = 20;

        public const int CLIENT_FAST_FRAME = -20;

        public const int SERVER_TOO_FAST = 200;

        public const int CLIENT_TOO_FAST = -200;


        /// <summary>
        /// 每几帧校正
        /// </summary>
        public const int FRAME_FIX = 5;

        /// <summary>
        /// 20 frames of 50 ms make one second; 0.05f is that interval in seconds.
        /// </summary>
        public const int FRAME_PER_SECOND = 20;
        public const int FRAME_MSECOND = 50;
        public const float FRAME_MSECOND_FLOAT = 0.05f;

        public const int CLIENT_FRAME_PRE_SECOND = 30;
        public const int CLIENT_FRAME_MSECOND = 50;
    }
}
