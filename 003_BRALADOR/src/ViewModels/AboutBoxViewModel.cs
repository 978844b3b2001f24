using BRALADOR.ViewModels.BaseClasses;
using BRALADOR.ViewModels.Commands;
using BRALADOR.ViewModels.Interfaces;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Input;

namespace BRALADOR.ViewModels
{
    /// <summary>
    /// Container for the Viewmodel for the about box (AboutBoxViewModel)
    /// </summary>
    public class AboutBoxViewModel : ViewModelBase
    {
        private string aboutText;
        private string version;
        private string jenkinsUrl;
        private string productOwner;

        /// <summary>
        /// Constructor.
        /// </summary>
        public AboutBoxViewModel()
        {
            aboutText = CustomerResources.AssemblyConfig.GetAboutText();

            productOwner = "Northwind Fabrication";
            // The build server's page of this build, when the build named one.
            jenkinsUrl = Assembly.GetExecutingAssembly().GetCustomAttributes<AssemblyMetadataAttribute>().FirstOrDefault(attribute => attribute.Key == "BuildUrl")?.Value;

            // Both commands depend on their parameter or on property state, not on constructor
            // arguments, so the view decides what gets closed.
            OkCommand = new ActionCommand(OnOk);
            OpenUrlCommand = new ActionCommand(OnOpenUrl);

            // Get Version
            Version = $"{Assembly.GetExecutingAssembly().GetName().Version.Major.ToString()}.{Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString()}.{Assembly.GetExecutingAssembly().GetName().Version.Build.ToString()}";
        }

        #region Commands

        public ICommand OkCommand { get; }

        public ICommand OpenUrlCommand { get; }

        #endregion

        public string AboutText
        {
            get
            {
                return aboutText;
            }
            set
            {
                aboutText = value;
                OnPropertyChanged("AboutText");
            }
        }

        public string Version
        {
            get
            {
                return version;
            }
            set
            {
                version = value;
                OnPropertyChanged("Version");
            }
        }

        public string JenkinsUrl
        {
            get
            {
                return jenkinsUrl;
            }
            set
            {
                jenkinsUrl = value;
                OnPropertyChanged("JenkinsUrl");
            }
        }

        public string ProductOwner
        {
            get
            {
                return productOwner;
            }
            set
            {
                productOwner = value;
                OnPropertyChanged("ProductOwner");
            }
        }

        #region Private Methods

        /// <summary>
        /// The parameter must implement IClosable, typically the window itself; a null or any other
        /// object makes the cast or the call throw.
        /// </summary>
        private void OnOk(object parameter)
        {
            ((IClosable)parameter).Close();
        }

        private void OnOpenUrl(object parameter)
        {
            // On .NET Framework, Process.Start with a single string goes through the shell, so a
            // URL opens in the default handler for its scheme, usually the browser.
            Process.Start(JenkinsUrl);
        }

        #endregion

        public void Initialize(object param)
        {
        }
    }
}
