/*
 * Builds the animations a view presenter plays when it swaps pages and when it shows or hides a
 * modal. Each property holds a factory that receives the presenter or modal and the views
 * involved, sets up transforms and starting values at once, then returns a delegate that takes a
 * cancellation token and runs a Storyboard when invoked. Nothing moves until that returned
 * delegate is called, so the caller must invoke it after the factory. The entrance and exit
 * factories are built to pair up: the exit reuses the TranslateTransform the entrance left on the
 * modal's content.
 */
using System;
using System.Reactive.Disposables;
using velneNex.Umbrella;
using velneNex.Umbrella.Views.Extensions;
using velneNex.Umbrella.Views.Services.ViewPresenters;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Solridex.Views.Layouting;

namespace Solridex.Views.Activities
{
    /// <summary>
    /// The four factories are created once, when the class is first used, and shared by every
    /// caller; any per-transition state lives in the closures each call creates.
    /// </summary>
    public static class Animations
    {
        /// <summary>
        /// Slides the old view off one side of the container while the new view slides in from the
        /// other side, both over 500 ms with the same easing.
        /// </summary>
        public static TransitionAnimationFactory<FrameworkElement> SlidePageTransition { get; } = (presenter, container, oldView, newView, direction) =>
        {
            // Clipping to the container's current size keeps the views from being drawn outside it
            // while they sit partly off-screen during the slide.
            container.Clip = new RectangleGeometry()
            {
                Rect = new Windows.Foundation.Rect(0, 0, container.ActualWidth, container.ActualHeight)
            };

            // An existing TranslateTransform is reused so its X can be animated; any other kind of
            // RenderTransform on the view is replaced by a new TranslateTransform.
            var oldViewTranslation = oldView.RenderTransform as TranslateTransform;
            if (oldViewTranslation == null)
            {
                oldView.RenderTransform = oldViewTranslation = new TranslateTransform();
            }

            // No From is set, so the old view moves from its current X. For example, with a width
            // of 400 and a forward direction it goes from 0 to 400; going back it goes from 0 to
            // -400.
            var oldViewAnimation = new DoubleAnimation()
            {
                To = (direction == TransitionDirection.Forward ? container.ActualWidth : -container.ActualWidth),
                Duration = new Duration(TimeSpan.FromMilliseconds(500)),
                EasingFunction = new QuadraticEase()
                {
                    EasingMode = EasingMode.EaseInOut
                }
            };
            Storyboard.SetTarget(oldViewAnimation, oldViewTranslation);
            Storyboard.SetTargetProperty(oldViewAnimation, "X");

            var newViewTranslation = newView.RenderTransform as TranslateTransform;
            if (newViewTranslation == null)
            {
                newView.RenderTransform = newViewTranslation = new TranslateTransform();
            }

            // The new view starts one container width away on the side opposite to where the old
            // view leaves. With a width of 400 and a forward direction it starts at -400 and
            // slides to 0.
            newViewTranslation.X = (direction == TransitionDirection.Forward ? -container.ActualWidth : container.ActualWidth);

            var newViewAnimation = new DoubleAnimation()
            {
                To = 0,
                Duration = new Duration(TimeSpan.FromMilliseconds(500)),
                EasingFunction = new QuadraticEase()
                {
                    EasingMode = EasingMode.EaseInOut
                }
            };
            Storyboard.SetTarget(newViewAnimation, newViewTranslation);
            Storyboard.SetTargetProperty(newViewAnimation, "X");

            var storyBoard = new Storyboard();
            storyBoard.Children.Add(oldViewAnimation);
            storyBoard.Children.Add(newViewAnimation);

            // The setup above has already changed both views when the factory returns, even if
            // this delegate is never run.
            return async (ct) =>
            {
                // Both slides share this storyboard and last 500 ms, so it ends when both views
                // have finished moving.
                await storyBoard.Run(ct, StoryboardExtensions.SubscribeAction.WhenDelayed, StoryboardExtensions.DisposeAction.Complete);

                // Putting the old view's X back to 0 leaves it in place should it be shown again,
                // and removing the clip undoes the change made before the slide.
                oldViewTranslation.X = 0;
                container.Clip = null;
            };
        };

        /// <summary>
        /// Fades and zooms the new view in while the old view fades out and grows, so the old page
        /// seems to move toward the viewer.
        /// </summary>
        public static TransitionAnimationFactory<FrameworkElement> PageTransition { get; } = (presenter, container, oldView, newView, direction) =>
        {
            // Hiding the new view at once means it is not seen at full opacity before its fade
            // starts 100 ms into the storyboard.
            newView.Opacity = 0;

            // Set new view as a layer to animate
            var page1Animation = new DoubleAnimation()
            {
                To = 1,
                EasingFunction = new QuarticEase()
                {
                    EasingMode = EasingMode.EaseInOut
                },
                BeginTime = TimeSpan.FromMilliseconds(100),
                Duration = new Duration(TimeSpan.FromMilliseconds(200))
            };
            Storyboard.SetTarget(page1Animation, newView);
            Storyboard.SetTargetProperty(page1Animation, "Opacity");

            // The 0.9 start scale and the centre are set only when a new ScaleTransform is
            // created; a view that already has one keeps its current scale and centre, and the
            // zoom starts from there.
            var newViewTransform = newView.RenderTransform as ScaleTransform;
            if (newViewTransform == null)
            {
                newView.RenderTransform = newViewTransform = new ScaleTransform()
                {
                    CenterX = container.ActualWidth / 2,
                    CenterY = container.ActualHeight / 2,
                    ScaleX = 0.9,
                    ScaleY = 0.9
                };
            }

            var scaleX = new DoubleAnimation()
            {
                To = 1,
                EasingFunction = new QuarticEase()
                {
                    EasingMode = EasingMode.EaseInOut
                },
                Duration = new Duration(TimeSpan.FromMilliseconds(300))
            };
            Storyboard.SetTarget(scaleX, newViewTransform);
            Storyboard.SetTargetProperty(scaleX, "ScaleX");

            var scaleY = new DoubleAnimation()
            {
                To = 1,
                EasingFunction = new QuarticEase()
                {
                    EasingMode = EasingMode.EaseInOut
                },
                Duration = new Duration(TimeSpan.FromMilliseconds(300))
            };
            Storyboard.SetTarget(scaleY, newViewTransform);
            Storyboard.SetTargetProperty(scaleY, "ScaleY");
                        
            // Set old view as a layer to animate
            var page2Animation = new DoubleAnimation()
            {
                To = 0,
                EasingFunction = new QuarticEase()
                {
                    EasingMode = EasingMode.EaseInOut
                },
                Duration = new Duration(TimeSpan.FromMilliseconds(200))
            };
            Storyboard.SetTarget(page2Animation, oldView);
            Storyboard.SetTargetProperty(page2Animation, "Opacity");

            // Unlike the new view, the old view's transform is always re-centred and reset to a
            // scale of 1 below, so its growth always starts from its normal size.
            var oldViewTransform = oldView.RenderTransform as ScaleTransform;
            if (oldViewTransform == null)
            {
                oldView.RenderTransform = oldViewTransform = new ScaleTransform();
            }

            oldViewTransform.CenterX = container.ActualWidth / 2;
            oldViewTransform.CenterY = container.ActualHeight / 2;
            oldViewTransform.ScaleX = 1;
            oldViewTransform.ScaleY = 1;

            var oldScaleX = new DoubleAnimation()
            {
                To = 1.1,
                EasingFunction = new QuarticEase()
                {
                    EasingMode = EasingMode.EaseInOut
                },
                Duration = new Duration(TimeSpan.FromMilliseconds(300))
            };
            Storyboard.SetTarget(oldScaleX, oldViewTransform);
            Storyboard.SetTargetProperty(oldScaleX, "ScaleX");

            var oldScaleY = new DoubleAnimation()
            {
                To = 1.1,
                EasingFunction = new QuarticEase()
                {
                    EasingMode = EasingMode.EaseInOut
                },
                Duration = new Duration(TimeSpan.FromMilliseconds(300))
            };
            Storyboard.SetTarget(oldScaleY, oldViewTransform);
            Storyboard.SetTargetProperty(oldScaleY, "ScaleY");

            // The six animations overlap. The old view fades out from 0 to 200 ms, the new view
            // fades in from 100 to 300 ms, and both scale over 0 to 300 ms, so the storyboard
            // lasts 300 ms.
            var storyBoard = new Storyboard();
            storyBoard.Children.Add(page1Animation);
            storyBoard.Children.Add(scaleX);
            storyBoard.Children.Add(scaleY);
            storyBoard.Children.Add(page2Animation);
            storyBoard.Children.Add(oldScaleX);
            storyBoard.Children.Add(oldScaleY);


            // Nothing is reset after this run, unlike the slide transition.
            return (ct) => storyBoard.Run(ct, StoryboardExtensions.SubscribeAction.WhenDelayed, StoryboardExtensions.DisposeAction.Complete);
        };

        /// <summary>
        /// Fades in the modal and, slightly later, fades its content in while sliding it up into
        /// place.
        /// </summary>
        public static EntranceAnimationFactory<FrameworkElement> ModalEntrance { get; } = (modal, host, content) =>
        {
            FrameworkElement rootFrameworkElement;

            // The element animated as content depends on the modal type: the Child of a
            // MenuPresenter or the HostRoot of a ModalPopupPresenter.
            if(modal is MenuPresenter)
            {
                rootFrameworkElement = (modal as MenuPresenter).Child;
            }
            else if(modal is ModalPopupPresenter)
            {
                rootFrameworkElement = (modal as ModalPopupPresenter).HostRoot;
            }
            else
            {
                rootFrameworkElement = (modal as MenuPresenter).Child;
            }

            // The modal fades over 0 to 300 ms. Its content fades and moves over 100 to 500 ms, so
            // the whole entrance lasts 500 ms.
            const int modalOpacityFrom = 0;
            const int modalOpacityTo = 1;
            var modalOpacityBeginTime = TimeSpan.FromMilliseconds(0);
            var modalOpacityDuration = TimeSpan.FromMilliseconds(300);

            const int childOpacityFrom = 0;
            const int childOpacityTo = 1;
            var childOpacityBeginTime = TimeSpan.FromMilliseconds(100);
            var childOpacityDuration = TimeSpan.FromMilliseconds(400);

            // The content starts 200 pixels below its resting place and rises to an offset of 0.
            const int childTranslateFrom = 200;
            const int childTranslateTo = 0;
            var childTranslateBeginTime = TimeSpan.FromMilliseconds(100);
            var childTranslateDuration = TimeSpan.FromMilliseconds(400);

            // The starting state is applied when the factory is called, so the modal and its
            // content stay invisible until the returned delegate runs.
            modal.Opacity = modalOpacityFrom;
            rootFrameworkElement.Opacity = childOpacityFrom;

            var childTransformation = new TranslateTransform()
            {
                Y = childTranslateFrom
            };

            // Any transform already on the content is replaced, so each entrance starts from the
            // fixed 200 pixel offset.
            rootFrameworkElement.RenderTransform = childTransformation;

            // The animations and storyboard are built anew each time the delegate is invoked, but
            // they all target the same modal, content and transform.
            return (ct) =>
            {
                var modalOpacity = new DoubleAnimation
                {
                    To = modalOpacityTo,
                    EasingFunction = new QuarticEase() { EasingMode = EasingMode.EaseInOut },
                    BeginTime = modalOpacityBeginTime,
                    Duration = modalOpacityDuration
                };
                Storyboard.SetTarget(modalOpacity, modal);
                Storyboard.SetTargetProperty(modalOpacity, "Opacity");

                var childOpacity = new DoubleAnimation
                {
                    To = childOpacityTo,
                    EasingFunction = new QuarticEase() { EasingMode = EasingMode.EaseInOut },
                    BeginTime = childOpacityBeginTime,
                    Duration = childOpacityDuration
                };
                Storyboard.SetTarget(childOpacity, rootFrameworkElement);
                Storyboard.SetTargetProperty(childOpacity, "Opacity");

                var childYTransformation = new DoubleAnimation
                {
                    To = childTranslateTo,
                    EasingFunction = new QuarticEase() { EasingMode = EasingMode.EaseInOut },
                    BeginTime = childTranslateBeginTime,
                    Duration = childTranslateDuration
                };
                Storyboard.SetTarget(childYTransformation, childTransformation);
                Storyboard.SetTargetProperty(childYTransformation, "Y");

                var storyBoard = new Storyboard();
                storyBoard.Children.Add(modalOpacity);
                storyBoard.Children.Add(childOpacity);
                storyBoard.Children.Add(childYTransformation);

                return storyBoard.Run(ct, StoryboardExtensions.SubscribeAction.WhenDelayed, StoryboardExtensions.DisposeAction.Complete);
            };
        };

        /// <summary>
        /// Plays the entrance in reverse order: the content fades and drops first, and the modal
        /// fades out after it.
        /// </summary>
        public static ExitAnimationFactory<FrameworkElement> ModalExit { get; } = (modal, host, content) =>
        {
            FrameworkElement rootFrameworkElement;

            if (modal is MenuPresenter)
            {
                rootFrameworkElement = (modal as MenuPresenter).Child;
            }
            else if (modal is ModalPopupPresenter)
            {
                rootFrameworkElement = (modal as ModalPopupPresenter).HostRoot;
            }
            else
            {
                rootFrameworkElement = (modal as MenuPresenter).Child;
            }

            // The content fades and moves over 0 to 300 ms and the modal fades over 100 to 500 ms,
            // so the exit also lasts 500 ms.
            const int modalOpacityTo = 0;
            var modalOpacityBeginTime = TimeSpan.FromMilliseconds(100);
            var modalOpacityDuration = TimeSpan.FromMilliseconds(400);

            const int childOpacityTo = 0;
            var childOpacityBeginTime = TimeSpan.FromMilliseconds(0);
            var childOpacityDuration = TimeSpan.FromMilliseconds(300);

            const int childTranslateFrom = 0;
            const int childTranslateTo = 200;
            var childTranslateBeginTime = TimeSpan.FromMilliseconds(0);
            var childTranslateDuration = TimeSpan.FromMilliseconds(300);

            // The transform left by the entrance is reused, so the content drops from wherever it
            // currently sits. The 0 start offset applies only when no TranslateTransform is
            // present.
            var childTransformation = rootFrameworkElement.RenderTransform as TranslateTransform;
            if(childTransformation == null)
            {
                rootFrameworkElement.RenderTransform = childTransformation = new TranslateTransform()
                {
                    Y = childTranslateFrom
                };
            }

            // None of the animations sets From, so each one starts from the current opacity or
            // offset of its target and can begin partway through an entrance.
            return (ct) =>
            {
                var modalOpacity = new DoubleAnimation
                {
                    To = modalOpacityTo,
                    EasingFunction = new QuarticEase() { EasingMode = EasingMode.EaseInOut },
                    BeginTime = modalOpacityBeginTime,
                    Duration = modalOpacityDuration
                };
                Storyboard.SetTarget(modalOpacity, modal);
                Storyboard.SetTargetProperty(modalOpacity, "Opacity");

                var childOpacity = new DoubleAnimation
                {
                    To = childOpacityTo,
                    EasingFunction = new QuarticEase() { EasingMode = EasingMode.EaseInOut },
                    BeginTime = childOpacityBeginTime,
                    Duration = childOpacityDuration
                };
                Storyboard.SetTarget(childOpacity, rootFrameworkElement);
                Storyboard.SetTargetProperty(childOpacity, "Opacity");

                var childYTransformation = new DoubleAnimation
                {
                    To = childTranslateTo,
                    EasingFunction = new QuarticEase() { EasingMode = EasingMode.EaseInOut },
                    BeginTime = childTranslateBeginTime,
                    Duration = childTranslateDuration
                };
                Storyboard.SetTarget(childYTransformation, childTransformation);
                Storyboard.SetTargetProperty(childYTransformation, "Y");

                var storyBoard = new Storyboard();
                storyBoard.Children.Add(modalOpacity);
                storyBoard.Children.Add(childOpacity);
                storyBoard.Children.Add(childYTransformation);

                return storyBoard.Run(ct, StoryboardExtensions.SubscribeAction.WhenDelayed, StoryboardExtensions.DisposeAction.Complete);
            };
        };
    }
}
