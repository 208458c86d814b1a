/*
 * Builds an in-memory list of placeholder articles with fixed text and returns it as an already
 * completed task, touching no network or database.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using InspirePhone.Interfaces;
using InspirePhone.Models;
using InspireShared.Models;


namespace InspirePhone.Services
{
    public class ArticleService : IArticleService
    {
        public ArticleService() { }

        public async Task<List<Article>> GetArticlesAsync()
        {
            List<Article> articles = new List<Article>(); 
            
            int max_iter = 20;
            DateTime baseDate = DateTime.Today.AddDays(-max_iter);
            
            // The loop runs for i = 1 to 19, so 19 articles are made; with baseDate 20 days back,
            // their dates run from 19 days ago up to yesterday.
            for (int i = 1; i<max_iter; i++)
            {
                string title = string.Format("Article {0}", i);
                string blurb = string.Format("More for {0}", i);
                string body = "Lorem ipsum dolor sit amet, consectetur adipiscing elit. Pellentesque feugiat ligula luctus tempor porta. Aliquam sapien risus, posuere in consequat sed, iaculis eu eros. Cras ac venenatis magna. Etiam aliquam erat vitae laoreet cursus. Sed ex libero, rhoncus in turpis nec, scelerisque pretium ligula. Vestibulum vulputate, erat non consectetur gravida, libero magna tincidunt turpis, eget convallis mauris purus id dui. Phasellus lorem velit, vestibulum id ligula ut, posuere condimentum sem.";
                string icon = "icon";
                string picture = "picture";
                // ToShortDateString formats with the current culture, so the date text differs by
                // device locale.
                string updated = baseDate.AddDays(i).ToShortDateString();

                articles.Add( new Article(title, blurb, body, icon, picture, updated));
            }

            
            return await Task.FromResult(articles);
        }

    }
}
