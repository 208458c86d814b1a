/*
 * Displays one article that is handed over in the navigation parameters.
 */
using InspirePhone.Interfaces;
using InspirePhone.Models;
using Prism.Navigation;

namespace InspirePhone.ViewModels
{
    public class ArticleDetailViewModel : BaseViewModel
    {
        private Article article;

        public ArticleDetailViewModel(
            INavigationService navigationService,
            IApiService apiService) : base(navigationService, apiService)
        {
        }

        public Article Article
        {
            get { return article; }
            set { SetProperty(ref article, value); }
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // The Article property is left unchanged when no "article" key was passed.
            if (parameters.ContainsKey("article"))
            {
                Article = (Article)parameters["article"];
            }
        }
    }
}
