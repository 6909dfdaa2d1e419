/*
 * Holds one shared static flag, starting true, that any code may reset.
 */
namespace Calleno.OpenCNC
{
    public class CncSetting
    {
        private static bool m_bStartUp = true;

        public static bool StartUp
        {
            get { return m_bStartUp;}
            set { m_bStartUp = value;}
        }
    }

}
