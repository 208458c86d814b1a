/*
 * Contract that supplies the full list of Article records asynchronously.
 */
using InspirePhone.Models;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace InspirePhone.Interfaces
{
    public interface IArticleService
    {
        Task<List<Article>> GetArticlesAsync();
    }
}
