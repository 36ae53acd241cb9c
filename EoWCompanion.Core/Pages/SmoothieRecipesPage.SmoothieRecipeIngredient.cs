/*
 * Builds one white, margined card that shows a smoothie recipe as a grid of bound images, labels
 * and a check box. The constructor sets up five columns and three rows, then creates each child,
 * binds it by property path against the card's BindingContext and places it with Grid attached
 * properties. The paths are built with nameof from SmoothieRecipe and Ingredient, so they resolve
 * only when the context has those property names. Nothing in the card sets that context itself.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.ViewModels;

namespace EoWCompanion.Core.Pages
{
	public partial class SmoothiesRecipePage : MvxContentPage<SmoothieRecipesViewModel>, IDisposable
	{
		public class SmoothieRecipeIngredient : Grid
		{
			#region Constructors

			public SmoothieRecipeIngredient(): base()
			{
				// The two fixed 55-unit columns hold the round images, the two star columns split
				// the remaining width equally for text, and the final Auto column takes the width
				// of its widest child, either the check box or the price.
				ColumnDefinitions = new ColumnDefinitionCollection()
				{
					new ColumnDefinition { Width = new GridLength(55, GridUnitType.Absolute) },
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = new GridLength(55, GridUnitType.Absolute) },
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = GridLength.Auto },
				};

				BackgroundColor = Color.White;

				Margin = new Thickness(10, 5);

				// Every row is Auto, so each one takes the height of its tallest child.
				RowDefinitions = new RowDefinitionCollection()
				{
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto },
				};

				// CircleTransformation crops the loaded image to a circle before it is shown; with
				// no column set, the image sits in column 0.
				var recipeImage = new CachedImage() { Transformations = new List<ITransformation> { new CircleTransformation() } };
				recipeImage.SetBinding(CachedImage.SourceProperty, nameof(SmoothieRecipe.Image));
				recipeImage.HorizontalOptions = LayoutOptions.CenterAndExpand;
				recipeImage.VerticalOptions = LayoutOptions.CenterAndExpand;
				// Spanning rows 0 and 1 places the recipe image beside both the name and the
				// effect line.
				Grid.SetRowSpan(recipeImage, 2);
				this.Children.Add(recipeImage);

				// The label shows empty text until the binding supplies Name; with no row set, it
				// sits in row 0 and spans columns 1 to 3.
				var recipeName = new Label() { Text = "", FontAttributes = FontAttributes.Bold, VerticalOptions = LayoutOptions.Center };
				recipeName.SetBinding(Label.TextProperty, nameof(SmoothieRecipe.Name));
				Grid.SetColumn(recipeName, 1);
				Grid.SetColumnSpan(recipeName, 3);
				this.Children.Add(recipeName);

				var recipePrice = new Label() { Text = "", HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
				recipePrice.SetBinding(Label.TextProperty, nameof(SmoothieRecipe.Price));
				Grid.SetRow(recipePrice, 1);
				Grid.SetColumn(recipePrice, 4);
				this.Children.Add(recipePrice);

				var recipeEffect = new Label() { Text = "", VerticalOptions = LayoutOptions.Center };
				recipeEffect.SetBinding(Label.TextProperty, nameof(SmoothieRecipe.Effect));
				Grid.SetRow(recipeEffect, 1);
				Grid.SetColumn(recipeEffect, 1);
				Grid.SetColumnSpan(recipeEffect, 3);
				this.Children.Add(recipeEffect);

				var ingredientImage = new CachedImage() { Transformations = new List<ITransformation> { new CircleTransformation() } };
				// The dotted path reads Image from the object held in IngredientOne, e.g.
				// IngredientOne.Image.
				ingredientImage.SetBinding(CachedImage.SourceProperty, nameof(SmoothieRecipe.IngredientOne) + "." + nameof(Ingredient.Image));
				// The 15-unit left margin shifts the image right inside its 55-unit column,
				// leaving it 40 units of width.
				ingredientImage.Margin = new Thickness(15, 0, 0, 0);
				ingredientImage.HorizontalOptions = LayoutOptions.CenterAndExpand;
				ingredientImage.VerticalOptions = LayoutOptions.CenterAndExpand;
				Grid.SetRow(ingredientImage, 2);
				this.Children.Add(ingredientImage);

				var ingredientName = new Label() { Text = "", HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
				ingredientName.SetBinding(Label.TextProperty, nameof(SmoothieRecipe.IngredientOne) + "." + nameof(Ingredient.Name));
				Grid.SetRow(ingredientName, 2);
				Grid.SetColumn(ingredientName, 1);
				this.Children.Add(ingredientName);

				var ingredientImage2 = new CachedImage() { Transformations = new List<ITransformation> { new CircleTransformation() } };
				ingredientImage2.SetBinding(CachedImage.SourceProperty, nameof(SmoothieRecipe.IngredientTwo) + "." + nameof(Ingredient.Image));
				ingredientImage2.Margin = new Thickness(15, 0, 0, 0);
				ingredientImage2.HorizontalOptions = LayoutOptions.CenterAndExpand;
				ingredientImage2.VerticalOptions = LayoutOptions.CenterAndExpand;
				Grid.SetRow(ingredientImage2, 2);
				// Column 2 is the second fixed 55-unit column, so the second ingredient repeats
				// the first pair's layout in columns 2 and 3.
				Grid.SetColumn(ingredientImage2, 2);
				this.Children.Add(ingredientImage2);

				var ingredientName2 = new Label() { Text = "", HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
				ingredientName2.SetBinding(Label.TextProperty, nameof(SmoothieRecipe.IngredientTwo) + "." + nameof(Ingredient.Name));
				Grid.SetRow(ingredientName2, 2);
				Grid.SetColumn(ingredientName2, 3);
				this.Children.Add(ingredientName2);
				
				// With no row set, the check box sits in row 0, column 4, directly above the
				// price.
				var isDone = new CheckBox();
				isDone.SetBinding(CheckBox.IsCheckedProperty, nameof(SmoothieRecipe.IsDone));
				Grid.SetColumn(isDone, 4);
				this.Children.Add(isDone);
			}

			#endregion
		}
	}
}
