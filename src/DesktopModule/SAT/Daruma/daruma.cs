/*
 * Selects the "Daruma" folder and the stdcall binding through Base; Init returns a new instance.
 */
namespace DesktopModule.SAT.Daruma
{
    internal class Framework : Base
    {
        public Framework() : base("Daruma", "DLLStdCall")
        {
        }

        public static Base Init()
        {
            return new Framework();
        }
    }
}
