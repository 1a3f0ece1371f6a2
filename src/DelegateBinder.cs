/*
 * A partial class part that holds one internal static ValueSetHandler field.
 */
namespace Reflection2
{
    internal partial class DelegateBinder
    {
        internal static ValueSetHandler Ej3eKy1kLJye0ciwYFu;
    }
}
