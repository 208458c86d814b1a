/*
 * Loads articles from IArticleService into a bindable collection each time the page is shown, and
 * opens the detail page when an article is selected.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using InspirePhone.Models;
using Prism.Navigation;

namespace InspirePhone.ViewModels
{
    public class ArticleListViewModel : BaseViewModel
    {
        IArticleService _articleService;
        Article selectedArticle;

        public ObservableCollection<Article> Articles { get; } = new ObservableCollection<Article>();

        public Article SelectedArticle
        {
            get { return selectedArticle; }
            set
            {
                // Every assignment, including one to the same article, navigates to
                // ArticleDetailPage with the article under the "article" key, which
                // ArticleDetailViewModel reads.
                SetProperty(ref selectedArticle, value);

                var navParams = new NavigationParameters { { "article", selectedArticle } };
                _navigationService.NavigateAsync("ArticleDetailPage", navParams);
            }
        }

        public ArticleListViewModel(
            INavigationService navigationService,
            IApiService apiService,
            IArticleService articleService) : base(navigationService, apiService)
        {
            _articleService = articleService;
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            await GetArticles().FireSafeAsync(this, parameters);
        }

        async Task GetArticles()
        {
            // The list is cleared before fetching, so each visit replaces the items rather than
            // appending to them.
            Articles.Clear();

            var articles = await _articleService.GetArticlesAsync();
            foreach (var a in articles)
            {
                Articles.Add(a);
            }
        }
    }
}
