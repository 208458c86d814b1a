using System;
using System.IO;
using System.Linq;
using System.Reflection;
using InspirePhone.ViewModels;
using InspirePhone.Views;
using Prism.Mvvm;
using Xamarin.Forms;
using Xunit;

namespace InspirePhone.Tests
{
    public class AppTests
    {
        // As MainActivity does on a new install: new App() registers its services and pages, then opens
        // NavigationPage/LoggedInPage, whose view model sends a signed-out user to the sign-in page.
        [Fact]
        public void AppStartsOnLoggedInPageThenOpensSignIn()
        {
            File.Delete(Path.Combine(AppContext.BaseDirectory, "PropertyStore.forms"));

            var app = new App();

            var navigationPage = Assert.IsType<NavigationPage>(app.MainPage);
            var page = Assert.IsType<LoggedInPage>(navigationPage.RootPage);
            Assert.IsType<LoggedInViewModel>(page.BindingContext);
            var signIn = Assert.IsType<CognitoPage>(app.MainPage.Navigation.ModalStack.Single());
            Assert.Contains("/login?", Assert.IsType<CognitoViewModel>(signIn.BindingContext).CognitoUrl);
        }

        // Each page and cell builds from its XAML (every resource it looks up found, every x:Name field set), and a
        // page that autowires its view model gets XViewModel for XPage from the container.
        [Fact]
        public void EveryPageAndCellLoadsItsXamlAndViewModel()
        {
            new App();
            var types = typeof(App).Assembly.GetTypes()
                .Where(t => typeof(VisualElement).IsAssignableFrom(t) || typeof(Cell).IsAssignableFrom(t))
                .Where(t => !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null);

            foreach (Type type in types)
            {
                var element = (Element)Activator.CreateInstance(type);

                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => typeof(Element).IsAssignableFrom(f.FieldType)))
                {
                    Assert.True(field.GetValue(element) != null, $"{type.Name}.{field.Name} is not set");
                }
                if (element is Page page && ViewModelLocator.GetAutowireViewModel(page) == true)
                {
                    Assert.Equal(type.Name.Replace("Page", "ViewModel"), page.BindingContext?.GetType().Name);
                    Assert.NotEmpty(page.BindingContext.GetType().GetConstructors()); // Prism.DryIoc builds public constructors only
                }
            }
            Assert.True(types.Count() > 60);
        }
    }
}
