/*
 * Selects the "Urano" folder and stdcall binding through Base; Init returns a new instance.
 */
namespace DesktopModule.SAT.Urano
{
    internal class Framework : Base
    {
        public Framework() : base("Urano", "DLLStdCall")
        {
        }

        public static Base Init()
        {
            return new Framework();
        }
    }
}
