/*
 * Selects the "Kryptus" folder and the stdcall binding through Base; Init returns a new instance.
 */
namespace DesktopModule.SAT.Kryptus
{
    internal class Framework : Base
    {
        public Framework() : base("Kryptus", "DLLStdCall")
        {
        }

        public static Base Init()
        {
            return new Framework();
        }
    }
}
