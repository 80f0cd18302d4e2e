/*
 * Selects the "ControlID" folder and the stdcall binding through Base; Init returns a new
 * instance.
 */
namespace DesktopModule.SAT.ControlID
{
    internal class Framework : Base
    {
        public Framework() : base("ControlID", "DLLStdCall")
        {
        }

        public static Base Init()
        {
            return new Framework();
        }
    }
}
