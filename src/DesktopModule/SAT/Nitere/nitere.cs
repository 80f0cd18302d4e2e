/*
 * Selects the "Nitere" folder and the stdcall binding through Base; Init returns a new instance.
 */
namespace DesktopModule.SAT.Nitere
{
    internal class Framework : Base
    {
        public Framework() : base("Nitere", "DLLStdCall")
        {
        }

        public static Base Init()
        {
            return new Framework();
        }
    }
}
