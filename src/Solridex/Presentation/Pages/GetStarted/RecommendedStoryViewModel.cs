/*
 * Wraps a StoryData in a view model with a selectable flag, and treats two instances as equal when
 * their stories share an Id.
 */
using velneNex.Umbrella.Presentation.Light;
using Solridex.Business.Contracts;
using velneNex.Umbrella.Extensions;
using System;
using Windows.Storage;
using velneNex.Umbrella;

namespace Solridex.Presentation.Pages.GetStarted
{
    public class RecommendedStoryViewModel : ViewModelBase
    {       
        /// <summary>
        /// Equality and hashing read only Story.Id, so IsSelected never affects them, and two
        /// wrappers of the same story compare equal.
        /// </summary>
        private static readonly Func<RecommendedStoryViewModel, object[]> Fields = obj => new object[] { obj.Story.Id };

        public RecommendedStoryViewModel(StoryData story)
        {                     
            Story = story;
            
            Build(b => b
                .Properties(pb => pb)
            );
        }

        public StoryData Story { get; }       

        public bool IsSelected
        {
            get { return GetValue<bool>(nameof(IsSelected)); }
            set { SetValue(nameof(IsSelected), value); }
        }

        public override int GetHashCode()
        {
            // Uses the same Fields as Equals, so equal instances get equal hash codes.
            return this.Equality().GetHashCode(Fields);
        }

        public override bool Equals(object obj)
        {
            return this.Equality().Equal(obj, Fields);
        }
    }
}
