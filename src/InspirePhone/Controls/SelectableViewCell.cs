/*
 * Shows one of two views in the same grid cell, chosen by the IsSelected flag of the cell's
 * binding context, which is expected to be a SelectableItem. The constructor builds a one-cell
 * grid as the cell's view and fills both slots with framed labels bound to Data. Both property
 * setters go through SetView, which detaches the old view, passes the cell's context to the new
 * one and binds its IsVisible to IsSelected, inverted for the default view. Because DefaultView is
 * the content property, XAML content replaces the built-in default frame after construction.
 */
using InspirePhone.Converters;
using InspirePhone.Models;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using static Xamarin.Forms.VisualElement;

namespace InspirePhone.Controls
{
    /// <summary>
    /// SelectableViewCell is a view cell that has a different view when 
    /// selected passed via binding.
    /// </summary>
    [ContentProperty(nameof(DefaultView))]
    public class SelectableViewCell : ViewCell
    {
        private Grid rootGrid;
        private View defaultView;
        private View selectedView;

        /// <summary>
        /// Colors are read from Application.Current.Resources each time a cell is constructed, so
        /// these keys must already be registered by then.
        /// </summary>
        private readonly Color selectedTextColor = (Color)Application.Current.Resources["WhiteColor"];
        private readonly Color selectedBackgroundColor = (Color)Application.Current.Resources["WaterBlueColor"];
        private readonly Color selectedBorderColor = (Color)Application.Current.Resources["WaterBlueColor"];


        private readonly Color defaultTextColor = (Color)Application.Current.Resources["BlackColor"];
        private readonly Color defaultBackgroundColor = (Color)Application.Current.Resources["WhiteColor"];
        private readonly Color defaultBorderColor = (Color)Application.Current.Resources["CardBorderColor"];

        /// <summary>
        /// Constructor that instantiates the view cell and ensures the
        /// cell IsSelected property which determines which view to select
        /// is bound to the view through the cells binding context.
        /// </summary>
        public SelectableViewCell()
        {
            // One star column and one auto row stack both views on top of each other; only the
            // visibility bindings decide which one shows.
            rootGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                }
            };

            // Assign the root grid as the cells base view
            View = rootGrid;

            // Create a valid default view and selected view
            Label selectedLabel = GetLabel(selectedTextColor, FontAttributes.Bold);
            Frame selectedFrame = GetFrame(selectedBackgroundColor, selectedBorderColor);
            selectedFrame.Content = selectedLabel;
            // The selected view is assigned first; SetView binds whatever sits in the selectedView
            // field to IsSelected and any other view to its inverse.
            SelectedView = selectedFrame;

            Label defaultLabel = GetLabel(defaultTextColor, FontAttributes.None);
            Frame defaultFrame = GetFrame(defaultBackgroundColor, defaultBorderColor);
            defaultFrame.Content = defaultLabel;
            DefaultView = defaultFrame;
        }

        public View SelectedView
        {
            get => selectedView;
            set
            {
                SetView(ref selectedView, value);
            }
        }

        public View DefaultView
        {
            get => defaultView;
            set
            {
                SetView(ref defaultView, value);
            }
        }

        private void SetView(ref View view, View value, [CallerMemberName] string propertyName = null)
        {
            // Reassigning the same instance raises no notifications, and once the cell's View is
            // no longer rootGrid both setters do nothing.
            if (view == value || View != rootGrid)
                return;

            OnPropertyChanging(null);

            if (view != null)
            {
                // Bindings come off before the old view leaves the grid, so a detached view stops
                // following the item's IsSelected and context.
                view.RemoveBinding(IsVisibleProperty);
                view.RemoveBinding(BindingContextProperty);
                rootGrid.Children.Remove(view);
            }

            view = value;

            if (view != null)
            {
                // Binding BindingContext to "." hands the view the context the grid holds, so the
                // IsVisible and Data bindings resolve against the list item.
                view.SetBinding(BindingContextProperty, ".");

                /*
                 * Setup the bindings to the view's IsVisible property
                 * so that the selected view is only visible when the
                 * cell's IsSelected property is true.
                 */
                if (view == selectedView)
                {
                    // Here view aliases the selectedView field, so this branch serves the
                    // SelectedView setter. Example: an item with IsSelected true shows this view
                    // and, via the inverse converter below, hides the default one.
                    view.SetBinding(IsVisibleProperty, nameof(SelectableItem.IsSelected));
                }
                else
                {
                    view.SetBinding(IsVisibleProperty, nameof(SelectableItem.IsSelected), converter: new InverseBooleanConverter());
                }

                Grid.SetColumn(view, 0);
                Grid.SetRow(view, 0);
                rootGrid.Children.Add(view);
            }

            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Builds a 16-point label whose Text is bound to Data on its binding context; the
        /// constructor uses it for both views with different color and weight.
        /// </summary>
        internal static Label GetLabel(Color textColor, FontAttributes fontAttribute)
        {
            Label label = new Label
            {
                FontAttributes = fontAttribute,
                FontSize = 16,
                TextColor = textColor
            };

            label.SetBinding(Label.TextProperty, "Data");

            return label;
        }

        internal static Frame GetFrame(Color backgroundColor, Color borderColor)
        {
            Frame frame = new Frame
            {
                BackgroundColor = backgroundColor,
                BorderColor = borderColor,
                CornerRadius = 5,
                HasShadow = false,
                Margin = new Thickness(0, 5, 0, 5),
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            return frame;
        }
    }
}
