/*
 * Names a container and gives it a priority that defaults to zero, with both values fixed at
 * construction. EditorBrowsable hides the type from editor completion.
 */
using System.ComponentModel;

namespace velneNex.Umbrella.Presentation.StructuredContent
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class StructuredContentContainerDefinition
    {
        public StructuredContentContainerDefinition(string name, double priority = 0d)
        {
            Name = name;
            Priority = priority;
        }

        public double Priority { get; private set; }

        public string Name { get; private set; }
    }
}
