/*
 * Base state shared by the content item builders: the parent group, the name, display settings,
 * observable sources for visibility, enablement and a contextual command, and collections of
 * containers, rules and custom data. The three collections are created lazily when their public
 * properties are first read. The internal Get methods copy them into arrays without forcing
 * creation and return empty arrays when a collection was never touched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace velneNex.Umbrella.Presentation.StructuredContent.Builders
{
    abstract class StructuredContentItemBuilder : IStructuredContentItemBuilder
    {
        /// <summary>
        /// The capacities 2, 3 and 3 only size the first allocation, and the collections still grow
        /// as entries are added.
        /// </summary>
        private readonly Lazy<List<StructuredContentContainerDefinition>> _containers = new Lazy<List<StructuredContentContainerDefinition>>(() => new List<StructuredContentContainerDefinition>(2));
        private readonly Lazy<List<IRule>> _rules = new Lazy<List<IRule>>(() => new List<IRule>(3));
        private readonly Lazy<IDictionary<string, object>> _customData = new Lazy<IDictionary<string, object>>(() => new Dictionary<string, object>(3));

        protected StructuredContentItemBuilder(IStructuredContentGroupBuilder parent, string name)
        {
            Owner = parent;
            Name = name;
        }

        #region IStructuredContentItemBuilder Members

        public IStructuredContentGroupBuilder Owner { get; private set; }

        public string Name { get; private set; }

        public string Label { get; set; }

        public string TemplateName { get; set; }

        public IObservable<bool> VisibilitySource { get; set; }

        public IObservable<bool> EnabilitySource { get; set; }

        public IObservable<ICommand> ContextualCommand { get; set; }

        /// <summary>
        /// Null leaves the read-only state unspecified, which is different from an explicit false.
        /// </summary>
        public bool? IsReadonly { get; set; }

        public IList<StructuredContentContainerDefinition> Containers { get { return _containers.Value; } }

        internal StructuredContentContainerDefinition[] GetContainers()
        {
            // Checking IsValueCreated avoids allocating a list only to report it empty. The
            // returned array is a snapshot, so later additions to Containers do not change it.
            return _containers.IsValueCreated ? Containers.ToArray() : new StructuredContentContainerDefinition[0];
        }

        public IList<IRule> Rules { get { return _rules.Value; } }

        internal IRule[] GetRules()
        {
            return _rules.IsValueCreated ? Rules.ToArray() : new IRule[0];
        }

        public IDictionary<string, object> CustomData { get { return _customData.Value; } }

        #endregion IStructuredContentItemBuilder Members
    }
}
