// Example host: does the console's part for the Google Map viewer module and no more.
// It loads a language table, a few units and their site table into DataCenter, registers the module's input (IGoogleInput) and its own MAN_MAIN input,
// creates GoogleMapViewer, calls StartService and Show, and answers (prints) the requests the module sends.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonLib;
using CommonLib.Channels;
using CommonLib.IManager;
using DllGoogleMapViewerMan;

namespace ExampleHost
{
    /// <summary>The console's own input (MAN_MAIN): every request of the module ends here.</summary>
    class MainInput : IManInput
    {
        public MainInput() { m_nManType = MAN_TYPE.MAN_MAIN; }

        public override int Request(ref RequestObj ReqObj)
        {
            Console.WriteLine("request {0}/{1} param={2} data=[{3}] from [{4}]", ReqObj.m_nCommand, ReqObj.m_nSubCommand, ReqObj.m_nParam,
                string.Join(", ", ReqObj.m_lstData), string.Join(", ", ReqObj.m_stRequestor));
            ReqObj.m_nResCode = RES_CODE.OK;
            return 0;
        }
        public override int OnResponse(RequestObj ResObj) { return 0; }
        public override int OnEvent(EventObj EvtObj) { return 0; }
        public override int OnMedia(MediaObj MedObj) { return 0; }
    }

    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();

            Language.GetInstance().Load(new Dictionary<string, string> { { "IDS_CMS_LAYER", "Layers" }, { "IDS_CMS_SPOT", "Spot" }, { "IDS_CMS_ROUTE", "Route" }, { "IDS_CMS_AREA", "Area" } });

            Site site = new Site { Uuid = Guid.NewGuid(), Name = "Site 1" };
            BaseUnit[] units =
            {
                site,
                new Camera { Uuid = Guid.NewGuid(), ParentUuid = site.Uuid, Name = "Camera 1" },
                new Sensor { Uuid = Guid.NewGuid(), ParentUuid = site.Uuid, Name = "Sensor 1" },
                new Relay { Uuid = Guid.NewGuid(), ParentUuid = site.Uuid, Name = "Relay 1" },
            };
            SiteTable siteTable = new SiteTable();
            foreach (BaseUnit unit in units)
            {
                DataCenter.GetInstance().AddUnit(unit);
                if (unit != site)
                {
                    // The site's channels, which the user may view.
                    siteTable.List.Add(new SiteTable.ChannelNode { m_Uuid = unit.Uuid, m_nChannelType = unit.ChannelType });
                    DataCenter.GetInstance().SetPermission(unit.Uuid, USER_CAP.PERMIT_CAP_VIEW);
                }
                Console.WriteLine("unit {0} {1} {2}", unit.ChannelType, unit.Name, unit.Uuid);
            }
            DataCenter.GetInstance().SetSiteTable(site.Uuid, siteTable);

            IManInput.Register(new MainInput());
            RunViewer();
        }

        // A method of its own, so that the units are loaded and printed before the viewer's type (WinForms + WPF) loads.
        static void RunViewer()
        {
            GoogleMapViewer viewer = new GoogleMapViewer();
            IManInput.Register(new IGoogleInput(viewer, MAN_TYPE.MAN_MAIN));

            viewer.StartService();
            viewer.Show(0, 16);
            Application.Run(viewer);
            viewer.StopService();
        }
    }
}
