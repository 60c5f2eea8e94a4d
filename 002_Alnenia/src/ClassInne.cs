/*
 * Declares an empty internal class with no members or behavior.
 */
namespace Alnenia
{
    class ClassInne
    {
    }
}
