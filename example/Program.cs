/*
 * Builds and runs one add-on segment from start to finish and returns 0 on success or 1 at the
 * first failed step. It connects a company with settings read from CALLAZA_PG_* environment
 * variables, fills the main add-on, and registers one segment under it. It then creates the
 * segment's table from a package and registers ExampleMenu. Activating the menu entry makes the
 * segment route the menu event to ExampleMenu, which opens ExampleOrderForm. Main then fills and
 * saves an order and reads it back through the form's query. Each step needs the objects built in
 * the steps before it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using CALLAZA.Base.AddOn;
using CALLAZA.Base.DBGenerSql;
using CALLAZA.Base.Form;
using CALLAZA.Base.MainAddOn;
using CALLAZA.Base.Menu;
using CALLAZA.Base.Record;
using SAPbouiCOM;

namespace CALLAZA.Base.Example
{
    /// <summary>
    /// The order form: Forms/EX_ORDER.srf, its data sources Forms/EX_ORDER.xml (the two items are
    /// stored in the user table EX_TORDER) and its query Sql/EX_ORDER.xml.
    /// </summary>
    public class ExampleOrderForm : CALLAZA_Form
    {
        /// <summary>
        /// The null third argument gives the form no parent form, as for the segment's other
        /// top-level wrappers.
        /// </summary>
        public ExampleOrderForm(CALLAZA_AddOn segment) : base(segment, "EX_ORDER", null) { }
    }

    /// <summary>
    /// The example's menu: one entry under the modules menu that opens the order form.
    /// </summary>
    public class ExampleMenu : CALLAZA_Menu
    {
        /// <summary>
        /// The same constant names the entry when it is created and is matched in the menu event,
        /// so both sides always agree.
        /// </summary>
        public const string OrderMenuUID = "EX_ORDER_MENU";

        public ExampleMenu(CALLAZA_AddOn segment) : base(segment, "EX_MENU") { }

        public ExampleOrderForm OpenedForm { get; private set; }

        public override void CALLAZA_m_LoadCallazaMenu()
        {
            var entry = (MenuCreationParams)CALLAZA_p_AddOn.CALLAZA_p_SboApplication.CreateObject(BoCreatableObjectType.cot_MenuCreationParams);
            entry.Type = BoMenuType.mt_STRING;
            entry.UniqueID = OrderMenuUID;
            entry.String = "Example orders";
            entry.Enabled = true;
            CALLAZA_m_GetModuleMenu().SubMenus.AddEx(entry);
        }

        /// <summary>
        /// BubbleEvent stays true so the client still handles the menu. Each pick of the entry
        /// builds a new form and replaces OpenedForm.
        /// </summary>
        protected override void CALLAZA_m_MenuEvent_BeforeActionFALSE(ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
            if (pVal.MenuUID == OrderMenuUID)
            {
                OpenedForm = new ExampleOrderForm(CALLAZA_p_AddOn);
                OpenedForm.CALLAZA_m_AssignSboForm();
            }
        }
    }

    public static class Program
    {
        public static int Main()
        {
            // The base directory is the add-on's startup path and the root of its Sql and Package
            // folders.
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;

            // 1. The add-on program connects the company and fills its main add-on.
            var company = new SAPbobsCOM.Company
            {
                Server = Setting("HOST", "127.0.0.1"), CompanyDB = Setting("DB", "callaza"),
                DbUserName = Setting("USER", "callaza"), DbPassword = Setting("PASSWORD", "callaza")
            };
            // Connect returns 0 on success. On any other value only the error message is printed,
            // and the error code is not used.
            if (company.Connect() != 0)
            {
                company.GetLastError(out int code, out string message);
                Console.WriteLine("Connect failed: " + message);
                return 1;
            }
            // The main add-on must hold the connected company and client before the segment is
            // built. The segment's constructor reads them from here to load display settings and
            // subscribe to events.
            var main = new CALLAZA_MainAddOn
            {
                CALLAZA_p_AddOnName = "CALLAZA_EXAMPLE", CALLAZA_p_AddOnCode = "EX", CALLAZA_p_AddOnStartUpPath = baseDir,
                CALLAZA_p_Application = new SAPbouiCOM.Application(), CALLAZA_p_SboCompany = company, CALLAZA_p_CLCReq = "SK"
            };
            Console.WriteLine("Connected to company database " + company.CompanyDB);

            // 2. Its segment, with the folder of its queries; its forms are in the output's Forms folder,
            // beside the framework's loading window.
            var segment = new CALLAZA_AddOn(main, "CALLAZA_EXAMPLE_ORDERS", "EO")
            {
                CALLAZA_p_PrefixNamespace = "EX",
                CALLAZA_p_SqlSourceDirectoryPath = Path.Combine(baseDir, "Sql") + Path.DirectorySeparatorChar
            };
            // The one-entry list is stored under the main add-on's code "EX", and its entry
            // carries the segment's own code "EO".
            main.CALLAZA_p_Segments[main.CALLAZA_p_AddOnCode] = new List<CALLAZA_Segment> { new CALLAZA_Segment { CALLAZA_p_Code = segment.CALLAZA_p_AddOnCode, CALLAZA_p_Class = segment } };
            // These display settings were read from the company when the segment was constructed.
            Console.WriteLine("Segment " + segment.CALLAZA_p_AddOnCode + ": dates " + segment.CALLAZA_p_DateFormat + " with '" + segment.CALLAZA_p_DateSeparator + "', decimal separator '" + segment.CALLAZA_p_DecimalSeparator + "'");

            // 3. Its table, created from its package.
            var package = new DataSet();
            package.ReadXml(Path.Combine(baseDir, "Package", "EX_Company.xml"));
            // The generator's progress log goes to standard output. The writer is passed by
            // reference.
            var log = new StreamWriter(Console.OpenStandardOutput());
            var generator = new CALLAZA_DBGenerSQL(segment, company, ref log) { CALLAZA_p_GenOK = "created", CALLAZA_p_Exist = "exists", CALLAZA_p_ProcessMessageWidth = 30 };
            int counter = 0;
            bool created = generator.CALLAZA_m_DBGenerCompany(new Hashtable { { "COMPANY_DS", package } }, 4, ref counter);
            Console.WriteLine("Table @EX_TORDER ready: " + created);

            // 4. Its menu; choosing the menu entry opens the form.
            var menu = new ExampleMenu(segment);
            // The segment routes every menu UID outside its toolbar and system lists to the menus
            // in this collection. The menu must therefore be added before the entry is activated.
            segment.CALLAZA_p_MenusCollection.Add(menu.CALLAZA_p_MenuUID, menu);
            // Main reads OpenedForm right after this call, so it relies on the menu event having
            // run by then.
            main.CALLAZA_p_Application.ActivateMenuItem(ExampleMenu.OrderMenuUID);
            ExampleOrderForm form = menu.OpenedForm;
            Console.WriteLine("Form opened: " + form.CALLAZA_p_FormUID);

            // 5. The user fills two items of a new order, which is saved.
            form.CALLAZA_p_SboForm.Mode = BoFormMode.fm_ADD_MODE;
            ((EditText)form.CALLAZA_p_SboForm.Items.Item("txtCustomer").Specific).String = "Alfa s.r.o.";
            ((EditText)form.CALLAZA_p_SboForm.Items.Item("txtQty").Specific).String = "12.5";
            if (!form.CALLAZA_p_FormDataProcess.CALLAZA_m_TestMandatoryItems(out string missing))
            {
                Console.WriteLine(missing);
                return 1;
            }
            CALLAZA_RecordResult result = form.CALLAZA_p_FormDataProcess.CALLAZA_m_RecordInsert("EX_TORDER", out string key, form.CALLAZA_p_Items, form.CALLAZA_p_AdditiveValues);
            if (result.CALLAZA_p_IsError)
            {
                Console.WriteLine("Save failed: " + result.CALLAZA_p_ErrorDescription);
                return 1;
            }
            Console.WriteLine("Saved order " + key);

            // 6. The form browses the saved orders; the last one is the one just saved.
            form.CALLAZA_p_Items["txtCustomer"].CALLAZA_p_Value = "";
            form.CALLAZA_p_Items["txtQty"].CALLAZA_p_Value = "";
            // The form's statement with uid 1 is loaded as its data supply.
            form.CALLAZA_p_FormDataSupply.CALLAZA_m_GetDataSupply(form.CALLAZA_p_Bussiness.CALLAZA_m_GetSelectFromXml(form.CALLAZA_p_SqlSourceFileName, 1));
            form.CALLAZA_p_FormDataSupply.CALLAZA_m_MoveLast();
            // The record position is printed plus one; for example, position 2 prints as "order
            // 3".
            Console.WriteLine("Read back order " + (form.CALLAZA_p_FormDataSupply.CALLAZA_p_CurrentRecord + 1) + " of " + form.CALLAZA_p_FormDataSupply.CALLAZA_p_RecordCount
                + ": customer " + form.CALLAZA_p_Items["txtCustomer"].CALLAZA_p_Value + ", quantity " + form.CALLAZA_p_Items["txtQty"].CALLAZA_p_Value);

            form.CALLAZA_p_SboForm.Close();
            return 0;
        }

        private static string Setting(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable("CALLAZA_PG_" + name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }
    }
}
