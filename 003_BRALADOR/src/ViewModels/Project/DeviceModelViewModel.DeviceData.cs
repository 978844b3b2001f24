/*
 * The device data jobs of a session: the PDF report of the basic or expert menus, saving the
 * upload-list parameters to a file, and restoring the download-list parameters from such a file,
 * in their write priority. The file dialogs run on the UI thread; the work runs on the caller's.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using BRALADOR.Common.Messaging;
using BRALADOR.Common.Messaging.Messages;
using BRALADOR.Common.Reporting;
using BRALADOR.Models;
using BRALADOR.ViewModels.Helpers;
using Microsoft.Win32;
using XmlSerializer = BRALADOR.Common.XmlSerializer;

namespace BRALADOR.ViewModels.Project
{
    public partial class DeviceModelViewModel
    {
        /// <summary>
        /// Asks for the PDF file and writes the report; false when the user cancels.
        /// </summary>
        public bool CreateReport(bool expert)
        {
            string path = AskForFile(new SaveFileDialog { Filter = "PDF (*.pdf)|*.pdf", FileName = DeviceInternalName + ".pdf" });
            if (path == null)
                return false;
            CreateReport(expert, path);
            return true;
        }

        /// <summary>
        /// The report of the expert (processexpert) or basic (controlpanel) root menus, with the
        /// values read from the device now.
        /// </summary>
        public void CreateReport(bool expert, string path)
        {
            var data = new ReportData { PathToReport = path };
            data.DeviceInformation.Add("Device", DeviceInternalName);
            data.DeviceInformation.Add("Tag", EnpDeviceTagRoot ?? string.Empty);
            data.DeviceInformation.Add("Device main release version", DeviceMainReleaseVersion.ToString());
            data.DeviceInformation.Add("Device major release version", DeviceMajorReleaseVersion.ToString());
            data.DeviceInformation.Add("Date", DateTime.Now.ToString());

            string rootMenu = expert ? "processexpert" : "controlpanel";
            foreach (var menu in Children.OfType<MenuViewModel>().Where(menu => menu.Name.ToLower().Contains(rootMenu)))
                data.MenuTree.Add(menu);

            new PdfReport().Export(path, data);
        }

        /// <summary>
        /// Asks for the file and saves the device data to it; false when the user cancels.
        /// </summary>
        public bool SaveDeviceDataToFile()
        {
            string path = AskForFile(new SaveFileDialog { Filter = "Device data (*.xml)|*.xml", FileName = DeviceInternalName + ".xml" });
            if (path == null)
                return false;
            SaveDeviceDataToFile(path);
            return true;
        }

        /// <summary>
        /// Reads the upload-list parameters from the device and writes them, with the device's
        /// name and release, to a SaveRestoreModel file.
        /// </summary>
        public void SaveDeviceDataToFile(string path)
        {
            var model = new SaveRestoreModel(DeviceInternalName, path)
            {
                DeviceInternalName = DeviceInternalName,
                DeviceMainReleaseVersion = DeviceMainReleaseVersion
            };
            foreach (var parameter in parameterSet.Where(parameter => parameter.InUploadList))
            {
                Messenger.Default.Send(new ReadSingleParameterMessage { MessageData = parameter });
                model.SaveRestoreParameterSets.Add(new SaveRestoreParameterSet
                {
                    NameWithPrefixAndInstance = parameter.UniqueName,
                    Value = parameter.Value,
                    WriteOrder = parameter.WriteToDevicePriority
                });
            }
            XmlSerializer.Serialize(model, new FileInfo(path));
        }

        /// <summary>
        /// Asks for a file and restores the device data from it; the outcome goes to the page as
        /// the final notification.
        /// </summary>
        public void RestoreDeviceData(Dictionary<string, string> identification)
        {
            string path = AskForFile(new OpenFileDialog { Filter = "Device data (*.xml)|*.xml" });
            string result = path == null ? Text("RestoreFailure") : RestoreDeviceData(path);
            Messenger.Default.Send(new SaveRestoreFinalNotificationMessage { MessageData = result });
        }

        /// <summary>
        /// Writes the values of the file to the download-list parameters, lowest write priority
        /// first, and returns the text of the outcome. A file of another device or release is refused.
        /// </summary>
        public string RestoreDeviceData(string path)
        {
            var model = XmlSerializer.Deserialize<SaveRestoreModel>(new FileInfo(path));
            if (model.DeviceInternalName != DeviceInternalName || model.DeviceMainReleaseVersion != DeviceMainReleaseVersion)
                return Text("RestoreFailureNotCompatible");

            var values = model.SaveRestoreParameterSets
                .Select(set => (Set: set, Parameter: GetParameterViewModel(set.NameWithPrefixAndInstance)))
                .Where(pair => pair.Parameter != null && pair.Parameter.InDownloadList)
                .OrderBy(pair => pair.Set.WriteOrder)
                .ToList();
            bool failed = false;
            for (int i = 0; i < values.Count && !failed; i++)
            {
                values[i].Parameter.Value = values[i].Set.Value;
                Messenger.Default.Send(new WriteSingleParameterMessage
                {
                    MessageData = new WriteSingleParameterMessageArguments { Parameter = values[i].Parameter },
                    FailCallback = _ => failed = true
                });
                Messenger.Default.Send(new SaveRestoreNotificationMessage { MessageData = string.Format(Text("RestoreOngoing"), (i + 1) * 100 / values.Count) });
            }
            return Text(failed ? "RestoreFailure" : "RestoreSuccessful");
        }

        private static string Text(string key) => BRALADOR.Properties.Resources.ResourceManager.GetString(key);

        /// <summary>
        /// Shows the file dialog on the UI thread; null when the user cancels.
        /// </summary>
        private static string AskForFile(FileDialog dialog) =>
            Application.Current.Dispatcher.Invoke(() => ModalFileDialog.Show(dialog) == true ? dialog.FileName : null);
    }
}
