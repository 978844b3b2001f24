using System.IO;
using System.Xml;
using Xunit;

namespace Tests
{
    public class ProbeTests
    {
        [Fact]
        public void Probe()
        {
            var xml = "<DeviceModel DeviceInternalName='TMT72' DeviceMainReleaseVersion='1'><Parameters><Parameter Name='a' UniqueName='RD_AccessLevel' Type='ENUM16' BlockIndex='1' Index='2'><Labels><Text LanguageCode='en' LongText='Access'/></Labels><EnumList><EnumListItem EnumListValue='1' EnumListElement='EndUser'><Labels><Text LanguageCode='en' LongText='End user'/></Labels></EnumListItem></EnumList></Parameter></Parameters><Menus><Menu Name='controlpanel' Level='0'><Labels><Text LanguageCode='en' LongText='Control panel'/></Labels><Items><ParameterReference Name='RD_AccessLevel'/></Items></Menu></Menus></DeviceModel>";
            BRALADOR.Common.CultureHandler.UpdateDefinedCulture(true);
            var reader = XmlReader.Create(new StringReader(xml));
            reader.ReadToFollowing("DeviceModel");
            var model = BRALADOR.Common.XmlSerializer.Deserialize<DeviceModel_WS_FDC.DeviceModel>(reader);
            var vm = new BRALADOR.ViewModels.Project.DeviceModelViewModel(model, null);
            Assert.NotNull(vm.GetParameterViewModel("RD_AccessLevel"));
            Assert.Single(vm.MenuViewModels);
        }
    }
}
