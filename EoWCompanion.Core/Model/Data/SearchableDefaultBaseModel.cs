/*
 * Abstract base for searchable data with a unique key and a localized name, plus SmoothieRecipe.
 * DoesMatch and MatchCount switch InSearchMode on, take text from the subclass's
 * GetFilterRelevantContent (with localized fields in every language), and run the filter as an
 * escaped, case-insensitive regex. A finally block switches search mode off again. SmoothieRecipe
 * raises change notifications and pulls its two ingredients' search text in through
 * AccessFilterRelevantContent.
 */
namespace EoWCompanion.Core.Model.Data
{
    using System;
    using System.Text;
    using System.Text.RegularExpressions;

    using Newtonsoft.Json;

    using EoWCompanion.Core.Resources;

    using SQLite;

    public abstract class SearchableDefaultBaseModel : ResourceBaseModel, ISearchable
    {
        [Column("key"), Unique]
        [JsonProperty("key")]
        public string Key { get; set; }

        /// <summary>
        /// Receives the JSON "name" identifier. Name shares this value, so a SQLite load of the
        /// name column also lands here.
        /// </summary>
        [JsonProperty("name")]
        public string NameKey { get; set; }

        [Column("name"), JsonIgnore]
        public string Name
        {
            get => this.GetResourceText(this.NameKey);
            set => this.NameKey = value;
        }

        /// <summary>
        /// For example, a Material looks up "DataModel_Type_Material" and falls back to "Material"
        /// when the lookup yields nothing.
        /// </summary>
        [Ignore, JsonIgnore]
        public string DataTypeName
        {
            get
            {
                string result = this.GetResourceText("DataModel_Type_" + this.GetType().Name);
                return string.IsNullOrEmpty(result) ? this.GetType().Name : result;
            }
        }

        /// <summary>
        /// Regex.Escape makes the filter literal, so "1.5" matches "1.5" but not "105".
        /// </summary>
        public virtual bool DoesMatch(string filter)
        {
            if (string.IsNullOrEmpty(filter))
            {
                return true;
            }

            try
            {
                this.InSearchMode = true;
                string escapedFilter = Regex.Escape(filter);
                return Regex.IsMatch(this.GetFilterRelevantContent(false), escapedFilter, RegexOptions.IgnoreCase);
            }
            finally
            {
                // Reset in finally, so later reads show only the current language even if building
                // the content throws.
                this.InSearchMode = false;
            }
        }

        /// <summary>
        /// Unlike DoesMatch, an empty filter gives 0. Because the name is repeated, filter "app"
        /// against the name "Apple" counts at least 2.
        /// </summary>
        public virtual int MatchCount(string filter)
        {
            if (string.IsNullOrEmpty(filter))
            {
                return 0;
            }

            try
            {
                this.InSearchMode = true;
                string escapedFilter = Regex.Escape(filter);
                return Regex.Matches(this.GetFilterRelevantContent(true), escapedFilter, RegexOptions.IgnoreCase).Count;
            }
            finally
            {
                this.InSearchMode = false;
            }
        }

        /// <summary>
        /// Lets one model embed another's search text, as SmoothieRecipe does with its ingredients,
        /// with search mode set on that other object.
        /// </summary>
        internal string AccessFilterRelevantContent(bool repeatName)
        {
            try
            {
                this.InSearchMode = true;
                return this.GetFilterRelevantContent(repeatName);
            }
            finally
            {
                this.InSearchMode = false;
            }
        }

        /// <summary>
        /// Implementations return newline-separated text. When repeatName is true they append the
        /// name again to weight it in MatchCount.
        /// </summary>
        protected abstract string GetFilterRelevantContent(bool repeatName);
    }

    /// <summary>
    /// Row of "smoothie_recipes". Only the ingredient keys are persisted; the Ingredient objects
    /// are [Ignore] and must be assigned separately. Each setter raises PropertyChanged only when
    /// the value actually changes.
    /// </summary>
    [Table("smoothie_recipes")]
    public class SmoothieRecipe : ProgressBaseModel
    {
        private string image;

        private string ingredientOneKey;

        private string ingredientTwoKey;

        /// <summary>
        /// Raw identifier. The setter compares raw values, while the getter returns the
        /// translation.
        /// </summary>
        private string _effect;

        private Ingredient ingredientOne;

        private Ingredient ingredientTwo;

        private int price;

        [Column("image")]
        public string Image
        {
            get => this.image;
            set
            {
                if (string.Equals(this.image, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.image = value;
                this.OnPropertyChanged(nameof(this.Image));
            }
        }

        [Column("ingredient_one")]
        public string IngredientOneKey
        {
            get => this.ingredientOneKey;
            set
            {
                if (string.Equals(this.ingredientOneKey, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.ingredientOneKey = value;
                this.OnPropertyChanged(nameof(this.IngredientOneKey));
            }
        }
        
        [Column("ingredient_two")]
        public string IngredientTwoKey
        {
            get => this.ingredientTwoKey;
            set
            {
                if (string.Equals(this.ingredientTwoKey, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.ingredientTwoKey = value;
                this.OnPropertyChanged(nameof(this.IngredientTwoKey));
            }
        }

        [Ignore]
        public Ingredient IngredientOne
        {
            get => this.ingredientOne;
            set
            {
                // The static object.Equals handles null on either side.
                if (Equals(this.ingredientOne, value))
                {
                    return;
                }

                this.ingredientOne = value;
                this.OnPropertyChanged(nameof(this.IngredientOne));
            }
        }

        [Ignore]
        public Ingredient IngredientTwo
        {
            get => this.ingredientTwo;
            set
            {
                if (Equals(this.ingredientTwo, value))
                {
                    return;
                }

                this.ingredientTwo = value;
                this.OnPropertyChanged(nameof(this.IngredientTwo));
            }
        }

        [Column("effect")]
        public string Effect
        {
            get => this.GetResourceText(this._effect);
            set
            {
                if (string.Equals(this._effect, value, StringComparison.Ordinal))
                {
                    return;
                }

                this._effect = value;
                this.OnPropertyChanged(nameof(this.Effect));
            }
        }

        [Column("price")]
        public int Price
        {
            get => this.price;
            set
            {
                if (this.price == value)
                {
                    return;
                }

                this.price = value;
                // PriceText is raised as well because it is derived from Price.
                this.OnPropertyChanged(nameof(this.PriceText));
                this.OnPropertyChanged(nameof(this.Price));
            }
        }

        [Ignore]
        public string PriceText => string.Format(AppResources.SmoothieRecipe_PriceText, this.Price);

        protected override string GetFilterRelevantContent(bool repeatName)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine(this.Name);
            builder.AppendLine(this.Effect);
            // repeatName is passed on, so ingredient names are weighted twice as well.
            if (this.IngredientOne != null) builder.AppendLine(this.IngredientOne.AccessFilterRelevantContent(repeatName));
            if (this.IngredientTwo != null) builder.AppendLine(this.IngredientTwo.AccessFilterRelevantContent(repeatName));
            if (repeatName) builder.AppendLine(this.Name);

            return builder.ToString();
        }
    }
}
