/*
 * Selects the "Tanca" folder and stdcall binding through Base; Init returns a new instance.
 */
namespace DesktopModule.SAT.Tanca
{
    internal class Framework : Base
    {
        public Framework() : base("Tanca", "DLLStdCall")
        {
        }

        public static Base Init()
        {
            return new Framework();
        }
    }
}
