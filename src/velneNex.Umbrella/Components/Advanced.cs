/*
 * AdvancedConfiguration wraps any IBuilder in an Advanced<T> that holds it as Parent, and the
 * implicit conversion hands that same Parent back wherever a T is expected.
 */
namespace velneNex.Umbrella.Components
{
    public class Advanced<T>
    {
        public static implicit operator T(Advanced<T> advanced)
        {
            return advanced.Parent;
        }

        public Advanced(T parent)
        {
            Parent = parent;
        }

        public T Parent { get; private set; }
    }


    public static class AdvancedExtensions
    {
        public static Advanced<T> AdvancedConfiguration<T>(this T builder) where T : Builder.IBuilder
        {
            return new Advanced<T>(builder);
        }
    }
}
