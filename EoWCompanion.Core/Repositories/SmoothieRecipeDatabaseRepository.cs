/*
 * Loads SmoothieRecipe rows and links each recipe to its two Ingredient objects, caching the
 * result in static fields shared by all instances. The first read loads all ingredients, then all
 * recipes, and fills IngredientOne and IngredientTwo by matching the stored keys against
 * Ingredient.Key. Later reads return the cached list without touching the database until
 * ResetCache.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
  public class SmoothieRecipeDatabaseRepository : BaseDataDatabaseRepository<SmoothieRecipe>, ISmoothieRecipeDatabaseRepository
  {
    public SmoothieRecipeDatabaseRepository(ISQLiteService sqliteService) : base(sqliteService) { }

    /// <summary>
    /// Filled together with the recipe cache and used here only to resolve ingredient keys.
    /// </summary>
    private static IList<Ingredient> _ingredientsCache;
    private static IList<SmoothieRecipe> _smoothieRecipesCache;

    public override IEnumerable<SmoothieRecipe> GetAll()
    {
      if (_smoothieRecipesCache != null) return _smoothieRecipesCache;

      _ingredientsCache = this.GetAlternativeType<Ingredient>().ToList();
      var recipesTmp = base.GetAll().ToList();
      foreach (var entry in recipesTmp)
      {
        // If no ingredient has the given key, the property is set to null rather than failing.
        entry.IngredientOne = _ingredientsCache.FirstOrDefault(i => i.Key == entry.IngredientOneKey);
        entry.IngredientTwo = _ingredientsCache.FirstOrDefault(i => i.Key == entry.IngredientTwoKey);
      }
      // The cache is set only after linking finishes, so a read that returns early always gets
      // fully linked recipes.
      _smoothieRecipesCache = recipesTmp;
      return recipesTmp;
    }

    public override async Task<IEnumerable<SmoothieRecipe>> GetAllAsync()
    {
      if (_smoothieRecipesCache != null) return _smoothieRecipesCache;

      _ingredientsCache = (await this.GetAlternativeTypeAsync<Ingredient>().ConfigureAwait(false)).ToList();
      var recipesTmp = (await base.GetAllAsync().ConfigureAwait(false)).ToList();

      foreach (var entry in recipesTmp)
      {
        entry.IngredientOne = _ingredientsCache.FirstOrDefault(i => i.Key == entry.IngredientOneKey);
        entry.IngredientTwo = _ingredientsCache.FirstOrDefault(i => i.Key == entry.IngredientTwoKey);
      }
      _smoothieRecipesCache = recipesTmp;
      return recipesTmp;
    }

    /// <summary>
    /// Clears both caches together so recipes are never relinked against a stale ingredient list.
    /// </summary>
    public void ResetCache()
    {
      _ingredientsCache = null;
      _smoothieRecipesCache = null;
    }
  }
}
