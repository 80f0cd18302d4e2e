/*
 * Selects the "Elgin" folder and stdcall binding through Base; Init returns a new instance.
 */
namespace DesktopModule.SAT.Elgin
{
    internal class Framework : Base
    {
        public Framework() : base("Elgin", "DLLStdCall")
        {
        }

        public static Base Init()
        {
            return new Framework();
        }
    }
}
