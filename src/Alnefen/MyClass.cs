/*
 * Declares an empty public class with no members or behavior.
 */
namespace Alnefen
{
    public class MyClass
    {
    }
}
