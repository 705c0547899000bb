
/*
 * Declares an empty utility class in lib.utils with no members.
 */
#pragma warning disable 1591
namespace lib.utils
{
    public class SequenceUtils
    {
   
    }
}
