/*
 * Declares a parameterless, void-returning delegate type for passing actions around.
 */
namespace Bomber
{
    public delegate void functionToPerform();
}
