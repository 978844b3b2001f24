/*
 * Tests BRALADOR's non-UI layers. They cover the messenger's delivery by message type, culture and
 * resources driven by a settings file, CSV parsing, the shipped device models and their visibility
 * conditionals, per-type value conversion, reads and writes carried by messages through
 * CdiSession, serial configuration round trips, diagnostic table edits, save and restore, and PDF
 * output. Tests that reach the device create a CdiSession before opening the model, so its
 * handlers are on Messenger.Default when the model sends. The xUnit collection keeps these tests
 * from running in parallel with the others of that collection, since they share the device and the
 * default messenger.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using BRALADOR.Common;
using BRALADOR.Common.Messaging;
using BRALADOR.Common.Messaging.Messages;
using BRALADOR.Common.Reporting;
using BRALADOR.Models;
using BRALADOR.Models.CommInterface;
using BRALADOR.ViewModels;
using BRALADOR.ViewModels.CommInterfaces;
using BRALADOR.ViewModels.Project;
using DeviceModel_WS_FDC;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 003 BRALADOR, the parts that run without WPF: messaging, culture and resources, the shipped
    /// device models and their rules, the session's values over the CDI stand-in, save and restore,
    /// the diagnostic table, the report builder.
    /// </summary>
    [Collection("CDI device")]
    public class BraladorTests
    {
        private static readonly ResourceManagerKeys Keys = new ResourceManagerKeys();

        private class ResourceManagerKeys
        {
            /// <summary>
            /// Each key must give a non-empty string once the culture is reset to en-US; a missing
            /// key fails the assertion with the key as its message.
            /// </summary>
            public readonly string[] RunTime =
            {
                "Automatic", "UnkownDeviceIdentification", "msgReadingMenu", "Strings_NotNumber", "Strings_InvalidValueRange",
                "Strings_InvalidStringLength", "Strings_InvalidBinaryData", "ColumnHeaderName", "Index", "BatteryPowered",
                "ALWAYS_VISIBLE", "ONLY_EXPERT_MODE", "MODE_SHORT_BASIC_MODE", "MODE_SHORT_EXPERT_MODE", "MESSAGE_LANGUAGE_CHANGED",
                "DataCommUnavailable", "_backup_save_in_progress", "_backup_save_completed", "_backup_restoration_in_progress",
                "_report_creation_started", "_report_creation_completed", "_report_creation_cancelled", "_create_logging_package_success",
                "_modem_driver_missing", "_modem_driver_resources_missing", "braladorTable_Header_Value", "braladorTable_Header_Flag",
                "strSeveralPorts", "strNoDeviceFound", "RestoreFailureNotCompatible", "RestoreSuccessful"
            };
        }

        /// <summary>
        /// Serves both as the registration token for the messenger and as a record of what was
        /// delivered.
        /// </summary>
        private class Receiver
        {
            public readonly List<string> Got = new List<string>();
        }

        [Fact]
        public async Task MessengerDeliversByTypeToItsReceivers()
        {
            // A fresh Messenger instead of Messenger.Default, so these registrations cannot reach
            // other tests.
            var messenger = new Messenger();
            var first = new Receiver();
            var second = new Receiver();
            messenger.Register<LogoutMessage>(first, message => first.Got.Add("logout"));
            messenger.Register<DisconnectMessage>(first, message => first.Got.Add("disconnect"));
            // RegisterAll receives every message and records its runtime type name.
            messenger.RegisterAll(second, message => second.Got.Add(message.GetType().Name));

            var logout = new LogoutMessage();
            Assert.Same(logout, messenger.Send(logout));
            // The message is sent as CallbackMessage<object>. The handler registered for
            // DisconnectMessage is therefore not called, and first still holds only "logout". The
            // RegisterAll receiver still records the runtime name "DisconnectMessage", so delivery
            // follows the type argument, not the runtime type.
            messenger.Send<CallbackMessage<object>>(new DisconnectMessage());
            Assert.Equal(new[] { "logout" }, first.Got);
            Assert.Equal(new[] { "LogoutMessage", "DisconnectMessage" }, second.Got);

            // After Unregister, first receives nothing more, so its count stays at one.
            messenger.Unregister(first);
            messenger.Send(new LogoutMessage());
            Assert.Single(first.Got);

            // Starts as a non-null value, so Assert.Null proves the callback ran and passed null.
            object failed = "not called";
            messenger.Register<WriteSingleParameterMessage>(first, message => message.FailCallback(null));
            messenger.Send(new WriteSingleParameterMessage { FailCallback = value => failed = value });
            Assert.Null(failed);

            // The awaited task completes through the handler's Callback call, and its result
            // carries both the MessageResult and the value.
            messenger.Register<CreateReportMessage>(first, message => message.Callback(MessageResult.Yes, "report.pdf"));
            var result = await messenger.SendAsync(new CreateReportMessage());
            Assert.Equal(MessageResult.Yes, result.Result);
            Assert.Equal("report.pdf", result.Value);
        }

        [Fact]
        public void CultureAndResourcesFollowTheStoredLanguage()
        {
            // The variable is saved so the finally can restore it. On Unix, .NET derives
            // LocalApplicationData from XDG_DATA_HOME, so the settings file lands in a new folder.
            var dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            try
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", Stand.NewFolder("data"));
                Assert.Equal("en-US", CultureHandler.UpdateDefinedCulture(true).Name);
                foreach (var key in Keys.RunTime)
                    Assert.False(string.IsNullOrEmpty(BRALADOR.Properties.Resources.ResourceManager.GetString(key)), key);
                Assert.Equal("Settings", BRALADOR.Common.Resources.Strings.SettingsPath);

                // The settings file sits under LocalApplicationData in the folder named by
                // Strings.SettingsPath, checked just above.
                var settings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Settings", "Settings.xml");
                Directory.CreateDirectory(Path.GetDirectoryName(settings));
                // SelectedLanguage "Fr" maps to fr-FR. The call sets the thread's UI culture, so
                // the resource manager then returns French text.
                File.WriteAllText(settings, "<ApplicationSettings><SelectedLanguage>Fr</SelectedLanguage></ApplicationSettings>");
                Assert.Equal("fr-FR", CultureHandler.UpdateDefinedCulture().Name);
                Assert.Equal("fr-FR", Thread.CurrentThread.CurrentUICulture.Name);
                Assert.Equal("Standard", BRALADOR.Properties.Resources.ResourceManager.GetString("MODE_SHORT_BASIC_MODE"));
                Assert.Equal("Paramètre", BRALADOR.Properties.Resources.ResourceManager.GetString("ColumnHeaderName"));

                // A settings file that is not XML falls back to en-US instead of throwing.
                File.WriteAllText(settings, "not xml");
                Assert.Equal("en-US", CultureHandler.UpdateDefinedCulture().Name);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
                // Resets the culture so later tests see English resources.
                CultureHandler.UpdateDefinedCulture(true);
            }
        }

        [Fact]
        public void CsvFileReaderSplitsQuotedFields()
        {
            var file = Path.Combine(Stand.NewFolder(), "values.csv");
            // "b,c" is quoted, so its comma stays inside one field, and doubled quotes become one
            // quote. The empty third line ends reading, so "not read" is never returned.
            File.WriteAllText(file, "a,\"b,c\",\"say \"\"hi\"\"\"\nd\n\nnot read\n");
            using (var reader = new CsvFileReader(file))
            {
                var row = new CsvRow();
                // ReadRow refills the row it is given and returns false once no row is left.
                Assert.True(reader.ReadRow(row));
                Assert.Equal(new[] { "a", "b,c", "say \"hi\"" }, row);
                Assert.True(reader.ReadRow(row));
                Assert.Equal(new[] { "d" }, row);
                Assert.False(reader.ReadRow(row));
            }
        }

        [Fact]
        public void ShippedModelsOpenAsSessionsAndMatchTheirIdentification()
        {
            // The mapping is deserialized from an embedded resource, with an empty default
            // namespace.
            var mapping = (DeviceIdentificationMapping)new System.Xml.Serialization.XmlSerializer(typeof(DeviceIdentificationMapping), "")
                .Deserialize(typeof(DeviceModelViewModel).Assembly.GetManifestResourceStream("BRALADOR.DeviceModels.DeviceIdentificationMapping"));
            // Single throws unless exactly one mapping uses the CDI protocol name.
            var cdi = mapping.DeviceModelMappings.Single(item => item.Protocol == "CDI Serial Bus Interface");

            foreach (var device in new[] { "TMT72", "TMT82_SIL" })
            {
                var session = CdiSession.Open(device);
                Assert.Equal(new[] { "controlpanel", "processexpert" }, session.Children.OfType<MenuViewModel>().Select(menu => menu.Name));
                // At least one level-1 menu must hold nothing but table entries.
                Assert.Contains(session.MenuViewModels, menu => menu.Level == 1 && menu.MenuEntries.All(entry => entry is TableEntryViewModel));
                Assert.NotNull(session.GetParameterViewModel("RD_AccessLevel"));
                Assert.Contains(session.UnitParameters, parameter => parameter.UniqueName == "WR_ContainerState");

                // The identification block of the stand-in device, read as CDICommInterfaceViewModel reads it.
                using (var device1 = new CdiSession(device))
                {
                    // Bytes 0–1 give the module id, byte 2 the device revision and bytes 3–6 the
                    // firmware number.
                    var identification = device1.Client.ReadParameter(0, 0, 0, 0);
                    // The firmware number is padded to six digits, and its first two digits and
                    // next two give the main and major versions. For example, 10203 becomes
                    // "010203", so main is 1 and major is 2, because int.Parse drops the leading
                    // zero.
                    string firmware = BitConverter.ToUInt32(identification, 3).ToString().PadLeft(6, '0');
                    var item = cdi.DeviceModels.Single(entry => entry.ModuleId.ToString() == BitConverter.ToUInt16(identification, 0).ToString()
                        && entry.DeviceRevision.ToString() == identification[2].ToString()
                        && entry.DeviceMainReleaseVersion == int.Parse(firmware.Substring(0, 2)).ToString()
                        && entry.DeviceMajorReleaseVersion == int.Parse(firmware.Substring(2, 2)).ToString());
                    Assert.Equal(device, item.DeviceInternalName);
                    Assert.Equal(item.DeviceMainReleaseVersion, session.DeviceMainReleaseVersion.ToString());
                    // The session's major version must be at least the version in the mapping
                    // entry.
                    Assert.True(int.Parse(item.DeviceMajorReleaseVersion) <= session.DeviceMajorReleaseVersion);

                    // Access levels as ParameterViewModel reads them; the device's user level, read as
                    // DeviceModelNavigationViewModel reads it, lets both table columns be edited.
                    foreach (var parameter in session.Model.Parameters)
                    {
                        var row = session.GetParameterViewModel(parameter.UniqueName);
                        // For every parameter, the read level must not exceed the write level.
                        Assert.True(row.ReadAccessLevel <= row.WriteAccessLevel, parameter.UniqueName);
                    }
                    var access = session.GetParameterViewModel("RD_AccessLevel");
                    device1.Read(access);
                    // Value is unboxed as ushort, so the read must produce that exact type. The
                    // enum entry with that value names the UserLevelAccessCode.
                    var level = (UserLevelAccessCode)Enum.Parse(typeof(UserLevelAccessCode),
                        access.EnumList.Find(entry => entry.EnumListValue == (ushort)access.Value).EnumListElement);
                    foreach (var entry in session.MenuViewModels.SelectMany(menu => menu.MenuEntries.OfType<TableEntryViewModel>()))
                        foreach (var column in new[] { entry.DiagnosticBehaviourSetting, entry.StatusSignalSetting })
                            Assert.InRange(column.AccessLevels.Find(x => x.Name.Equals("Write")).Value, UserLevelAccessCode.EndUser, level - 1);
                }
            }
        }

        [Fact]
        public void VisibilityRulesAreConditionalsOfTheirDeviceAndGetTheirKeys()
        {
            foreach (var device in new[] { "TMT72", "TMT82_SIL" })
                using (var cdi = new CdiSession(device))
                {
                    var session = CdiSession.Open(device);
                    // The conditions class is named by a fixed prefix plus the device name.
                    // GetType returns null if no such class exists.
                    var conditions = typeof(DeviceModelViewModel).Assembly.GetType(Common.Resources.Resources.conditionsClassName + device);
                    int rules = 0;
                    foreach (var menu in session.MenuViewModels)
                    {
                        // A parameter's rule is given the keys of the menu's used parameters,
                        // while a menu's own rule is given its affected parameters.
                        var checks = menu.MenuEntries.OfType<ParameterViewModel>().Where(parameter => parameter.Visibility != null)
                            .Select(parameter => (parameter.Visibility.Name, Keys: menu.Model.UsedParameters)).ToList();
                        if (menu.Model.Visibility != null)
                            checks.Add((menu.Model.Visibility.Name, menu.Model.Visibility.AffectedParameters));
                        foreach (var (rule, keys) in checks)
                        {
                            // ToDictionary throws if two keys share a name. Each value is read
                            // from the device so the rule sees current values.
                            var values = keys.ToDictionary(key => key.Name, key => session.GetParameterViewModel(key.Name));
                            foreach (var value in values.Values)
                                cdi.Read(value);
                            // NonPublic and FlattenHierarchy are set so private and inherited
                            // static rules are found too.
                            var method = conditions.GetMethod(rule, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
                            Assert.True(method != null, device + ": " + rule);
                            Assert.IsType<bool>(method.Invoke(null, new object[] { values }));
                            rules++;
                        }
                    }
                    // Each device must expose at least four rules, so an empty model cannot pass.
                    Assert.True(rules >= 4, device);
                }
        }

        [Fact]
        public void ParameterValuesNormalizeAndConvertPerType()
        {
            CultureHandler.UpdateDefinedCulture(true);
            // Builds a standalone ParameterViewModel whose enum list has one entry per flag, named
            // "Bit" plus its value.
            ParameterViewModel Parameter(ParameterType type, object value, ushort size = 4, params uint[] flags)
            {
                var parameter = new ParameterViewModel(new Parameter
                {
                    Type = type, ByteSize = size,
                    EnumList = flags.Select(flag => new EnumListItem { EnumListValue = flag, EnumListElement = "Bit" + flag }).ToList()
                });
                parameter.Value = value;
                return parameter;
            }

            Assert.Equal(new byte[] { 5 }, Parameter(ParameterType.UINT8, (byte)5).ConvertValue2Bytes());
            // Bytes come out little-endian: 0x1234 becomes 34 12.
            Assert.Equal(new byte[] { 0x34, 0x12 }, Parameter(ParameterType.UINT16, (ushort)0x1234).ConvertValue2Bytes());
            Assert.Equal(BitConverter.GetBytes(-2), Parameter(ParameterType.INT32, -2).ConvertValue2Bytes());
            var damping = Parameter(ParameterType.FLOAT, 1.5f);
            Assert.Equal(1.5f, damping.Value);
            Assert.Equal(BitConverter.GetBytes(1.5f), damping.ConvertValue2Bytes());
            var tag = Parameter(ParameterType.STRING, "AB", 4);
            // Strings are padded with spaces to ByteSize and, in the next line, cut to it:
            // "ABCDEF" at four bytes becomes "ABCD".
            Assert.Equal("AB  ", tag.Value);
            Assert.Equal("ABCD", Parameter(ParameterType.STRING, "ABCDEF", 4).Value);
            // "T1\0\0" at two bytes keeps just "T1".
            Assert.Equal("T1", Parameter(ParameterType.STRING, "T1\0\0", 2).Value);
            Assert.Equal(new byte[] { 1, 2 }, Parameter(ParameterType.BYTEARRAY, new byte[] { 1, 2 }).ConvertValue2Bytes());
            // 5 is 1 + 4, so the entries for flags 1 and 4 are checked and the entry for 2 is not.
            var alarms = Parameter(ParameterType.BITENUM8, (byte)5, 1, 1, 2, 4);
            Assert.Equal(new[] { true, false, true }, alarms.EnumList.Select(item => item.IsChecked));
            // For ENUM8, only the entry equal to the value is checked.
            Assert.Equal(new[] { true, false }, Parameter(ParameterType.ENUM8, (byte)1, 1, 1, 2).EnumList.Select(item => item.IsChecked));
            // The value is a ulong with bit 31 set, and the 0x80000000 flag matches it, so the bit
            // test is not limited to eight bits.
            Assert.Equal(new[] { true, true }, Parameter(ParameterType.BITENUM8, 0x80000001UL, 8, 1, 0x80000000).EnumList.Select(item => item.IsChecked));

            // Packed ASCII: four characters in three bytes, a text of nine padded to twelve.
            var hart = new BRALADOR.Common.Converter.HartTypeConverter();
            // Nine characters are padded to twelve, and 12 × 6 bits = 72 bits, which is nine
            // bytes.
            var packed = hart.ConvertWrite(ParameterType.Ascii, System.Text.Encoding.Unicode.GetBytes("TEMPTAG01"));
            Assert.Equal(9, packed.Length);
            Assert.Equal("TEMPTAG01   ", System.Text.Encoding.Unicode.GetString(hart.ConvertRead(ParameterType.Ascii, packed)));
        }

        [Fact]
        public void SessionReadsAndWritesTheDeviceThroughMessages()
        {
            using (var cdi = new CdiSession("TMT72"))
            {
                var session = CdiSession.Open("TMT72");
                // Reads the unit parameters from the device; both the sensor unit and
                // WR_ContainerState come back as byte 35.
                session.UpdateUnitParameters();
                Assert.Equal((byte)35, session.GetParameterViewModel("Sensor1UnitInfo").Value);
                Assert.Equal((byte)35, session.UnitParameters.Single(parameter => parameter.UniqueName == "WR_ContainerState").Value);

                var damping = session.GetParameterViewModel("Damping");
                damping.Value = 2.5f;
                bool failed = false;
                Messenger.Default.Send(new WriteSingleParameterMessage
                {
                    MessageData = new WriteSingleParameterMessageArguments { Parameter = damping },
                    FailCallback = _ => failed = true
                });
                // Value is cleared so the next read shows the device's value, not the one left in
                // the view model.
                damping.Value = null;
                Messenger.Default.Send(new ReadSingleParameterMessage { MessageData = damping });
                Assert.False(failed);
                Assert.Equal(2.5f, damping.Value);

                // A bit-enum edit writes the checked options.
                var alarms = session.GetParameterViewModel("AlarmFlags");
                var options = alarms.EnumList.ToList();
                // Checking options 0 and 2 sets bits 0 and 2, so the parameter at block 4,
                // parameter 3 reads back as 5.
                options[0].IsChecked = true;
                options[2].IsChecked = true;
                alarms.GetBitEnumContentCommand.Execute(options);
                Assert.Equal(new byte[] { 5 }, cdi.Client.ReadParameter(4, 3, 0, 0));

                // The device refuses a value of the wrong length; the session hears of it through FailCallback.
                var tag = session.GetParameterViewModel("001");
                // The text is set on Model so it bypasses the padding and truncation that Value
                // applies, and its wrong length reaches the device.
                tag.Model.Value = "TOO LONG FOR THE DEVICE TAG";
                Messenger.Default.Send(new WriteSingleParameterMessage
                {
                    MessageData = new WriteSingleParameterMessageArguments { Parameter = tag },
                    FailCallback = _ => failed = true
                });
                // CdiSession turned the device's refusal into a FailCallback call.
                Assert.True(failed);
            }
        }

        [Fact]
        public void ConnectionSettingsSurviveTheirModel()
        {
            var published = new List<object>();
            var receiver = new Receiver();
            Messenger.Default.Register<PublishCurrentBaudRateMessage>(receiver, message => published.Add(message.MessageData));
            try
            {
                var original = new SerialConfigurationViewModel("", "COM3", "19200", 8, false, 2000, false, System.IO.Ports.StopBits.One, 100);
                // A view model rebuilt from the first one's Model keeps the same port and baud
                // rate.
                var serial = new SerialConfigurationViewModel((BRALADOR.Models.CommInterface.Configuration)original.Model);
                Assert.Equal("COM3", serial.SelectedPort);
                Assert.Equal("19200", serial.SelectedBaudRate);
                Assert.Contains("19200", serial.BaudRates);
                Assert.NotNull(serial.Ports);
                // A CDI interface configuration defaults to 38400 baud.
                Assert.Equal("38400", ((SerialConfigurationViewModel)new CDIInterfaceConfigurationViewModel("Modem").Configuration).SelectedBaudRate);
                // Neither construction nor copying publishes a baud rate; only the setter below
                // does.
                Assert.Empty(published);

                serial.SelectedBaudRate = "9600";
                // Changing SelectedBaudRate publishes the new value once.
                Assert.Equal(new object[] { "9600" }, published);

                // Interfaces written as XML are read back one after the other, each with its nested configuration.
                var interfaces = new List<CommInterface>
                {
                    new CommInterface("Modem") { Configuration = new CDIInterfaceConfigurationViewModel(3, false, 1500, original).Model },
                    new CommInterface("Second")
                };
                var xml = new System.Xml.Serialization.XmlSerializer(typeof(List<CommInterface>));
                var text = new StringWriter();
                xml.Serialize(text, interfaces);
                var read = (List<CommInterface>)xml.Deserialize(new StringReader(text.ToString()));
                Assert.Equal(new[] { "Modem", "Second" }, read.Select(item => item.Name));
                // The nested serial configuration is stored under the "Configuration" key and
                // survives the XML round trip.
                var nested = (BRALADOR.Models.CommInterface.Configuration)read[0].Configuration.ConfigProperties["Configuration"];
                Assert.Equal("COM3", new SerialConfigurationViewModel(nested).SelectedPort);
            }
            finally
            {
                // Default is shared, so the receiver is removed even when an assertion fails.
                Messenger.Default.Unregister(receiver);
            }
        }

        [Fact]
        public void DiagnosticTableEditWritesTheSettingsNibble()
        {
            using (var cdi = new CdiSession("TMT72"))
            {
                var navigation = new DeviceModelNavigationViewModel();
                navigation.DeviceModelViewModel.Add(CdiSession.Open("TMT72"));
                var setting = navigation.DeviceModelViewModel[0].MenuViewModels
                    .SelectMany(menu => menu.MenuEntries.OfType<TableEntryViewModel>()).First(entry => entry.StatusSignalSetting.Bit == 1);

                setting.ColumnValue2 = 2;
                setting.SelectedItemChangedCommand.Execute("braladorTable_Header_Flag");
                // The edit writes all four bytes of block 6, parameter 2, and the first byte
                // becomes 0x23.
                Assert.Equal(new byte[] { 0x23, 0, 0, 0 }, cdi.Client.ReadParameter(6, 2, 0, 0));

                setting.ColumnValue1 = 0;
                setting.SelectedItemChangedCommand.Execute("braladorTable_Header_Value");
                Assert.Equal(new byte[] { 0x01, 0, 0, 0 }, cdi.Client.ReadParameter(6, 1, 0, 0));
                // Removes the navigation's registrations from Messenger.Default so later tests'
                // messages do not reach it.
                Messenger.Default.Unregister(navigation);

                // A table menu lists its diagnostic settings only, whatever else it holds.
                var table = navigation.DeviceModelViewModel[0].MenuViewModels.First(menu => menu.MenuEntries.Contains(setting)).Model;
                // A plain parameter reference is added to the table. The rebuilt MenuViewModel
                // still lists only table entries.
                table.Items.Add(new ParameterReference { Name = "Damping" });
                Assert.All(new MenuViewModel(table, null, new List<ParameterViewModel>()).MenuEntries, entry => Assert.IsType<TableEntryViewModel>(entry));
            }
        }

        [Fact]
        public void DeviceDataIsSavedAndRestoredInPriorityOrder()
        {
            var file = Path.Combine(Stand.NewFolder(), "TMT72 data.xml");
            using (var cdi = new CdiSession("TMT72"))
            {
                var session = CdiSession.Open("TMT72");
                session.SaveDeviceDataToFile(file);
                var saved = BRALADOR.Common.XmlSerializer.Deserialize<SaveRestoreModel>(new FileInfo(file));
                Assert.Equal("TMT72", saved.DeviceInternalName);
                // Relative to the file's directory plus "/", the location is just the file name,
                // space included.
                Assert.Equal("TMT72 data.xml", new SaveRestoreModel("TMT72", file).GetRelativeLocation(Path.GetDirectoryName(file) + "/"));
                // Tag "001" is saved with its full 16-character padded value.
                Assert.Contains(saved.SaveRestoreParameterSets, set => set.NameWithPrefixAndInstance == "001" && (string)set.Value == "TT-72           ");

                // The value at block 3, parameter 3 is changed to 9, so restoring must write the
                // saved 0 back.
                cdi.Client.WriteParameter(3, 3, 0, 0, BitConverter.GetBytes(9f));
                Assert.Equal(BRALADOR.Properties.Resources.ResourceManager.GetString("RestoreSuccessful"), session.RestoreDeviceData(file));
                Assert.Equal(BitConverter.GetBytes(0f), cdi.Client.ReadParameter(3, 3, 0, 0));
                // Writes records each successful write, so this checks both which parameters are
                // restored and their order.
                Assert.Equal(new[] { "001", "Sensor1SensorTypeInfo", "Sensor1UnitInfo", "Damping", "Sensor1RjFixedValue", "LowerRangeValue", "AlarmFlags",
                    "DiagnosticBehaviourParameter", "StatusSignalParameter" }, cdi.Writes);
            }
            using (var cdi = new CdiSession("TMT82_SIL"))
            {
                var other = CdiSession.Open("TMT82_SIL");
                // Data saved from TMT72 is refused as incompatible for TMT82_SIL, and nothing is
                // written.
                Assert.Equal(BRALADOR.Properties.Resources.ResourceManager.GetString("RestoreFailureNotCompatible"), other.RestoreDeviceData(file));
                Assert.Empty(cdi.Writes);
            }
        }

        [Fact]
        public void ReportBuilderRendersAPdf()
        {
            var file = Path.Combine(Stand.NewFolder(), "report.pdf");
            var data = new ReportData { PathToReport = file };
            data.DeviceInformation.Add("Device", "TMT72");
            data.DeviceInformation.Add("Tag", "TT-72");
            new PdfReport().Export(file, data);

            // The file is reopened in Import mode to prove it is a readable PDF of one page.
            var document = PdfSharp.Pdf.IO.PdfReader.Open(file, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
            Assert.Equal(1, document.PageCount);
        }
    }
}
