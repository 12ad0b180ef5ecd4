/*
 * Creates a new part from its library name through a freshly built PartLibList, returning null if
 * building the list or the lookup throws.
 */
namespace ElraRex
{
    static class PartLib
    {
        public static Part FindPart(string _strName)
        {
            try
            {
                PartLibList _List = new PartLibList();
                return _List.FindPart(_strName);
            }
            catch
            {
                return null;
            }
        }
    }
}
