/*
 * Helpers on the add-on's business class that turn DI API recordsets into DataTables, left-pad
 * numbers with zeros, load a SELECT text from an XML file that may be encrypted, and read user,
 * employee and last-error details from the company. Permission is probed by trying to create a
 * business object. User-defined fields are listed or looked up by filling placeholders in SQL
 * templates held in fields of the class, with single quotes doubled. COM objects obtained along
 * the way are released in finally blocks, and failures are rethrown, sometimes wrapped in a new
 * Exception that carries only the message.
 */
#region Using
using CALLAZA.Base.AddOn;
using SAPbobsCOM;
using SAPbouiCOM;
using System;
using System.Collections;
using System.Data;
using System.IO;
#endregion

namespace CALLAZA.Base.Bussiness
{
    public partial class CALLAZA_Bussiness
    {
		#region Method

		//-----------------------------
		//					Add-on
		//-----------------------------
		#region Tools

		public System.Data.DataTable CALLAZA_m_GetDataTable(SAPbobsCOM.Recordset callaza_SboRecordSet, Boolean a_bGetAsXML)
		{
			// Builds the table either from the recordset's XML or by copying it field by field.
			// The XML route is used only when a_bGetAsXML is true and GetAsXML does not throw;
			// otherwise the manual copy runs.
			System.Data.DataTable callaza_l_dtResult = new System.Data.DataTable();
			SAPbobsCOM.Fields fields = null;

			try
			{
				// The culture call comes before any value is turned into text, so float fields are
				// formatted under the culture it sets.
				CALLAZA_p_AddOn.CALLAZA_m_SetCultureInfoUS();

				Boolean bEx = false;

				try
				{
					// GetAsXML is called here only as a probe and its result is discarded. The XML
					// is fetched again further down, and an exception here switches to the manual
					// copy.
					if (a_bGetAsXML)
					{
						callaza_SboRecordSet.GetAsXML();
					}
				}
				catch
				{
					bEx = true;
				}

				// In the manual copy, each column is added by name alone, so every column is a
				// string column and every value is stored as text.
				if (bEx || !a_bGetAsXML)
				{
					fields = callaza_SboRecordSet.Fields;

					foreach (SAPbobsCOM.Field oField in fields)
					{
						callaza_l_dtResult.Columns.Add(oField.Name);
					}

					if (callaza_SboRecordSet.RecordCount > 0)
					{
						// The cursor is moved to the first record before copying. The loop runs
						// RecordCount times, calling MoveNext after each row, so it leaves the
						// cursor past the last record.
						callaza_SboRecordSet.MoveFirst();

						for (int rec = 0; rec < callaza_SboRecordSet.RecordCount; rec++)
						{
							DataRow dr = callaza_l_dtResult.NewRow();

							foreach (SAPbobsCOM.Field callaza_l_sboField in fields)
							{
								string sFieldValue;

								// Float fields pass through decimal before ToString, so their text
								// comes from the decimal form rather than from the raw double.
								if (callaza_l_sboField.Type == SAPbobsCOM.BoFieldTypes.db_Float)
								{
									sFieldValue = Convert.ToDecimal(callaza_l_sboField.Value).ToString();
								}
								else
								{
									sFieldValue = callaza_l_sboField.Value.ToString();
								}

								dr[callaza_l_sboField.Name] = sFieldValue;
							}

							callaza_l_dtResult.Rows.Add(dr);

							callaza_SboRecordSet.MoveNext();
						}
					}
				}
				else
				{
					// ReadXml infers the schema, and the records arrive as the table named "row".
					// With zero records the columns are still built from Fields, so the caller
					// gets an empty table that keeps the recordset's column names.
					if (callaza_SboRecordSet.RecordCount > 0)
					{
						StringReader theReader = new StringReader(callaza_SboRecordSet.GetAsXML());
						DataSet theDataSet = new DataSet();
						theDataSet.ReadXml(theReader, System.Data.XmlReadMode.Auto);
						callaza_l_dtResult = theDataSet.Tables["row"];
					}
					else
					{
						fields = callaza_SboRecordSet.Fields;
						foreach (SAPbobsCOM.Field oField in fields)
						{
							callaza_l_dtResult.Columns.Add(oField.Name);
						}
					}

				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				// Only the Fields collection is released here. The recordset itself stays with the
				// caller.
				if (fields != null)
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(fields);
				}

				fields = null;
			}

			return callaza_l_dtResult;
		}

		public CALLAZA.Base.DataSupply.CALLAZA_DataSupply CALLAZA_m_GetDataSupply(string callaza_a_sSQLCommand)
		{
			CALLAZA.Base.DataSupply.CALLAZA_DataSupply callaza_l_clsDataSupply = null;

			try
			{
				CALLAZA_p_AddOn.CALLAZA_m_SetCultureInfoUS();

				// The DataSupply object is built from this class's company and the given SQL text.
				// Any error from the constructor is rethrown.
				callaza_l_clsDataSupply = new CALLAZA.Base.DataSupply.CALLAZA_DataSupply(CALLAZA_p_SboCompany, callaza_a_sSQLCommand);
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return callaza_l_clsDataSupply;
		}

		public CALLAZA.Base.DataSupply.CALLAZA_DataSupply CALLAZA_m_GetDataSupply(SAPbobsCOM.Recordset callaza_a_sboRecordset)
		{
			CALLAZA.Base.DataSupply.CALLAZA_DataSupply callaza_l_clsDataSupply = null;

			try
			{
				CALLAZA_p_AddOn.CALLAZA_m_SetCultureInfoUS();
				// This overload builds the DataSupply from a recordset the caller already holds,
				// without passing a company.
				callaza_l_clsDataSupply = new CALLAZA.Base.DataSupply.CALLAZA_DataSupply(callaza_a_sboRecordset);
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return callaza_l_clsDataSupply;
		}

		public string CALLAZA_m_DoplnNaPocetZnakov(int callaza_a_iInputValue, int callaza_a_iPocetZnakov)
		{
			// The integer is turned into text and padded by the string overload.
			return CALLAZA_m_DoplnNaPocetZnakov(callaza_a_iInputValue.ToString(), callaza_a_iPocetZnakov);
		}
        
		public string CALLAZA_m_DoplnNaPocetZnakov(string callaza_a_sInputString, int callaza_a_iPocetZnakov)
		{
			string callaza_l_sResult = "";

			try
			{
				// The length is measured on the trimmed input, but the zeros go in front of the
				// untrimmed input. For example, ("42", 5) gives a difference of 3 and returns
				// "00042", while (" 7 ", 3) counts one character and returns "00 7 ".
				int iInputLength = callaza_a_sInputString.Trim().Length;
				int iRozdiel = callaza_a_iPocetZnakov - iInputLength;

				string sNuls = "";

				if (iRozdiel > 0)
				{
					for (int i = 1; i <= iRozdiel; i++)
					{
						sNuls = sNuls + "0";
					}

					callaza_l_sResult = sNuls + callaza_a_sInputString;
				}
				else
				{
					// Input already at or over the requested length comes back unchanged:
					// ("123456", 4) returns "123456".
					callaza_l_sResult = callaza_a_sInputString;
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return callaza_l_sResult;
		}

		public string CALLAZA_m_GetSelectFromXml(string callaza_a_sXmlFilePath, int callaza_a_iIndex)
		{
			// Returns the "content" of the row in the "select" table whose uid matches the index.
			// If no row matches, a message box is shown and an empty string is returned.
			string callaza_l_sSelect = "";

			DataSet callaza_DataSetSelect = null;

			try
			{
				callaza_DataSetSelect = new DataSet();

				try
				{
					// When CALLAZA_p_Sec is set, the file is read as encrypted data and decrypted
					// to XML in memory before parsing.
					if (CALLAZA_p_AddOn.CALLAZA_p_Sec)
					{
						FileStream callaza_l_fsXmlFile = new FileStream(callaza_a_sXmlFilePath, FileMode.Open, FileAccess.Read);
						string Data;
						try
						{
							Data = CALLAZA_p_GlobalCrypting.CALLAZA_m_DecryptDataG("A", callaza_l_fsXmlFile);
						}
						finally
						{
							// The file stream is closed in finally, so it is released even when
							// decryption throws.
							callaza_l_fsXmlFile.Close();
						}

						StringReader theReader = new StringReader(Data);
						callaza_DataSetSelect.ReadXml(theReader, System.Data.XmlReadMode.Auto);
						theReader.Close();
					}
					else
					{
						callaza_DataSetSelect.ReadXml(callaza_a_sXmlFilePath);
					}
				}
				catch
				{
					// A load failure shows a message and is passed on with its own cause.
					CALLAZA_p_AddOn.CALLAZA_p_SboApplication.MessageBox("Invalid " + callaza_a_sXmlFilePath + " {.xml} file !");
					throw;
				}

				// The uid is compared as text in a DataTable filter, so index 3 becomes the filter
				// uid='3'.
				DataRow[] foundRow = callaza_DataSetSelect.Tables["select"].Select("uid='" + callaza_a_iIndex + "'");

				if (foundRow.Length > 0)
				{
					// When several rows share the uid, only the first match is used.
					callaza_l_sSelect = foundRow[0]["content"].ToString();
				}
				else
				{
					CALLAZA_p_AddOn.CALLAZA_p_SboApplication.MessageBox("Invalid SELECT index [" + callaza_a_iIndex  + "] !");
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (callaza_DataSetSelect != null)
				{
					// The DataSet is disposed on every path, including after a failed load.
					callaza_DataSetSelect.Dispose();
				}
			}

			return callaza_l_sSelect;
		}

		public string CALLAZA_m_GetItemValueOfLinkedButton(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sLinkedButtonUID)
		{
			// Reads the UID of the item the linked button points to, then returns that item's
			// value as text through CALLAZA_m_GetItemValue.
			string sItemUID = callaza_a_sboForm.Items.Item(callaza_a_sLinkedButtonUID).LinkTo;
			return this.CALLAZA_m_GetItemValue(callaza_a_sboForm, sItemUID).ToString();
		}

		public String CALLAZA_m_GetUserName()
		{
			// This reads the company held by the add-on object, while the methods below use this
			// class's CALLAZA_p_SboCompany.
			return CALLAZA_p_AddOn.CALLAZA_p_SboCompany.UserName;
		}

		public Boolean CALLAZA_m_GetUserName(Int32 callaza_a_iUserKey, out String callaza_a_sUserName)
		{
			Boolean callaza_l_bFound = false;
			callaza_a_sUserName = String.Empty;
			Users oUser = null;

			try
			{
				oUser = (Users)CALLAZA_p_SboCompany.GetBusinessObject(BoObjectTypes.oUsers);
				// An unknown key leaves the method returning false with an empty name. Any
				// exception is replaced by a new one that keeps only the original message,
				// prefixed with the method name.
				if (oUser.GetByKey(callaza_a_iUserKey))
				{
					callaza_a_sUserName = oUser.UserName;
					callaza_l_bFound = true;
				}
			}
			catch (Exception ex)
			{
				throw new Exception("CALLAZA_Bussiness :: GetUserName :: " + ex.Message);
			}
			finally
			{
				if (oUser != null)
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(oUser);
					oUser = null;
				}
			}

			return callaza_l_bFound;
		}

		public String CALLAZA_m_GetCurrentUserName()
		{
			String callaza_l_sUserName = String.Empty;
			Users oUser = null;

			try
			{
				oUser = (Users)CALLAZA_p_SboCompany.GetBusinessObject(BoObjectTypes.oUsers);
				// The signed-in user is looked up by the company's UserSignature, and the result
				// of GetByKey is not checked before UserName is read.
				oUser.GetByKey(CALLAZA_p_SboCompany.UserSignature);
				callaza_l_sUserName = oUser.UserName;
			}
			catch (Exception ex)
			{
				throw new Exception("CALLAZA_Bussiness :: GetCurrentUserName :: " + ex.Message);
			}
			finally
			{
				if (oUser != null)
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(oUser);
					oUser = null;
				}
			}

			return callaza_l_sUserName;
		}

        public Hashtable CALLAZA_m_GetUserContact(int callaza_a_iUserSignature)
        {
            Hashtable callaza_l_htContact = new Hashtable();
            // Both keys are added up front, so the returned table always contains eMail and
            // MobilePhoneNumber entries.
            callaza_l_htContact.Add("eMail", "");
            callaza_l_htContact.Add("MobilePhoneNumber", "");
            Users oUser = null;

            try
            {
                oUser = (Users)CALLAZA_p_SboCompany.GetBusinessObject(BoObjectTypes.oUsers);
                oUser.GetByKey(callaza_a_iUserSignature);
                callaza_l_htContact["eMail"] = oUser.eMail;
                callaza_l_htContact["MobilePhoneNumber"] = oUser.MobilePhoneNumber;
            }
            catch (Exception ex)
            {
                throw new Exception("CALLAZA_Bussiness :: GetUserContact :: " + ex.Message);
            }
            finally
            {
                if (oUser != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oUser);
                    oUser = null;
                }
            }

            return callaza_l_htContact;
        }

		public void CALLAZA_m_GetEmployeeInfo(int callaza_a_iUserSignature, ref Hashtable callaza_a_htInfo)
		{
			try
			{
				// The user signature replaces the placeholder text in the employee SELECT
				// template. It is an integer, so no quoting is applied.
				string sSelect = callaza_i_sSelectEmployee.Replace("callaza_parameter", callaza_a_iUserSignature.ToString());

				System.Data.DataTable dtEm = CALLAZA_m_GetDataTable(sSelect);

				if (dtEm.Rows.Count > 0)
				{
					foreach (System.Data.DataColumn dcCol in dtEm.Columns)
					{
						// Only keys the caller has already placed in the hashtable, in upper case,
						// are filled, and only from the first row. For example, a column named
						// "firstName" fills the key "FIRSTNAME" only if that key exists.
						if (callaza_a_htInfo.ContainsKey(dcCol.ColumnName.ToUpper()))
						{
							callaza_a_htInfo[dcCol.ColumnName.ToUpper()] = dtEm.Rows[0][dcCol];
						}
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public virtual Boolean CALLAZA_m_ObjectPermission(String callaza_a_sDIObject, Boolean callaza_a_bMsg)
		{
			// Treats successful creation of the named business object as permission. A creation
			// that throws returns false and, when callaza_a_bMsg is set, shows the language
			// message chosen by the case's key. A name not listed in the switch returns false and
			// shows no message.
			Boolean callaza_l_bPermitted = false;

			String callaza_l_sMsgKey = "";
			Documents oDocs = null;
			Payments oPa = null;
			SAPbobsCOM.JournalEntries oJe = null;
			Users oUser = null;
			ChartOfAccounts oChartOfAccounts = null;

			try
			{
				switch (callaza_a_sDIObject)
				{
					case "oIncomingPayments":
						callaza_l_sMsgKey = "CALLAZA_m_ObjectPermission_01";
						oPa = (Payments)CALLAZA_p_SboCompany.GetBusinessObject(BoObjectTypes.oIncomingPayments);
						callaza_l_bPermitted = true;
						break;
					case "oVendorPayments":
						callaza_l_sMsgKey = "CALLAZA_m_ObjectPermission_02";
						oPa = (Payments)CALLAZA_p_SboCompany.GetBusinessObject(BoObjectTypes.oVendorPayments);
						callaza_l_bPermitted = true;
						break;
					case "oJournalEntries":
						callaza_l_sMsgKey = "CALLAZA_m_ObjectPermission_03";
						oJe = (SAPbobsCOM.JournalEntries)CALLAZA_p_SboCompany.GetBusinessObject(BoObjectTypes.oJournalEntries);
						callaza_l_bPermitted = true;
						break;
					case "oDownPayments":
						callaza_l_sMsgKey = "CALLAZA_m_ObjectPermission_04";
						oDocs = (Documents)CALLAZA_p_SboCompany.GetBusinessObject(BoObjectTypes.oDownPayments);
						callaza_l_bPermitted = true;
						break;
					case "oInvoices":
						callaza_l_sMsgKey = "CALLAZA_m_ObjectPermission_05";
						oDocs = (Documents)CALLAZA_p_SboCompany.GetBusinessObject(BoObjectTypes.oInvoices);
						callaza_l_bPermitted = true;
						break;
					case "oCreditNotes":
						callaza_l_sMsgKey = "CALLAZA_m_ObjectPermission_06";
						oDocs = (Documents)CALLAZA_p_SboCompany.GetBusinessObject(BoObjectTypes.oCreditNotes);
						callaza_l_bPermitted = true;
						break;
					case "oDeliveryNotes":
						callaza_l_sMsgKey = "CALLAZA_m_ObjectPermission_07";
						oDocs = (Documents)CALLAZA_p_SboCompany.GetBusinessObject(BoObjectTypes.oDeliveryNotes);
						callaza_l_bPermitted = true;
						break;
					case "oReturns":
						callaza_l_sMsgKey = "CALLAZA_m_ObjectPermission_08";
						oDocs = (Documents)CALLAZA_p_SboCompany.GetBusinessObject(BoObjectTypes.oReturns);
						callaza_l_bPermitted = true;
						break;
					case "oUsers":
						callaza_l_sMsgKey = "CALLAZA_m_ObjectPermission_09";
						oUser = (Users)CALLAZA_p_SboCompany.GetBusinessObject(BoObjectTypes.oUsers);
						callaza_l_bPermitted = true;
						break;
					case "oChartOfAccounts":
						callaza_l_sMsgKey = "CALLAZA_m_ObjectPermission_10";
						oChartOfAccounts = (ChartOfAccounts) CALLAZA_p_SboCompany.GetBusinessObject(BoObjectTypes.oChartOfAccounts);
						callaza_l_bPermitted = true;
						break;
				}
				
			}
			catch
			{
				if (callaza_a_bMsg)
				{
					this.CALLAZA_p_AddOn.CALLAZA_p_SboApplication.MessageBox(CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, callaza_l_sMsgKey));
				}
			}
			finally
			{
				// Each call sets at most one of these variables, so the else-if chain releases the
				// one object that was created.
				if (oDocs != null)
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(oDocs);
					oDocs = null;
				}
				else if (oPa != null)
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(oPa);
					oPa = null;
				}
				else if (oJe != null)
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(oJe);
					oJe = null;
				}
				else if (oUser != null)
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(oUser);
					oUser = null;
				}
				else if (oChartOfAccounts != null)
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(oChartOfAccounts);
					oChartOfAccounts = null;
				}
			}

			return callaza_l_bPermitted;
		}

		//-----------------------------
		//			 Company
		//-----------------------------

		public String CALLAZA_m_CompanyGetLastErrorMessage()
		{
			String callaza_l_sErrorMessage = "";

			try
			{
				Int32 callaza_iErrCode;
				String callaza_sErrMsg;
				CALLAZA_p_SboCompany.GetLastError(out callaza_iErrCode, out callaza_sErrMsg);
				// For example, code 5 with text "abc" produces "ErrorCode: 5; Description: abc".
				callaza_l_sErrorMessage = "ErrorCode: " + callaza_iErrCode.ToString() + "; Description: " + callaza_sErrMsg;
			}
			catch (Exception ex)
			{
				throw new Exception("CALLAZA_AddOn :: CompanyGetLastErrorMessage :: " + ex.Message);
			}

			return callaza_l_sErrorMessage;
		}

		#endregion //Add-on

		#region DataBase

		public ArrayList CALLAZA_m_GetUserFields(SAPbobsCOM.Company callaza_a_sboCompany, string callaza_a_sTableName, string callaza_a_sPrefixNamespace, string callaza_a_sPrefixNamespace2)
		{
			ArrayList callaza_l_alFields = null;

			CALLAZA.Base.DataSupply.CALLAZA_DataSupply callaza_DataSupply = null;
			SAPbobsCOM.Fields callaza_SboFields = null;
			UserFields callaza_SboUserFields = null;
			UserTable callaza_SboUserTable = null;
			UserTables callaza_SboUserTables = null;

			try
			{
				callaza_l_alFields = new ArrayList();

				// The second prefix is checked only when it is non-empty, because IndexOf("")
				// returns 0 and would match every table name. Tables whose name contains a prefix
				// are read through the UserTables collection; all others are read through the SQL
				// template.
				if (callaza_a_sTableName.IndexOf(callaza_a_sPrefixNamespace) != -1 || (callaza_a_sPrefixNamespace2 != "" ? callaza_a_sTableName.IndexOf(callaza_a_sPrefixNamespace2) != -1 : false))
				{
					callaza_SboUserTables = callaza_a_sboCompany.UserTables;

					callaza_SboUserTable = callaza_SboUserTables.Item(callaza_a_sTableName);
					callaza_SboUserFields = callaza_SboUserTable.UserFields;
					callaza_SboFields = callaza_SboUserFields.Fields;

					foreach (SAPbobsCOM.Field callaza_SboField in callaza_SboFields)
					{
						// Names on the UserTables route are added as the Field objects report
						// them, without adding "U_".
						callaza_l_alFields.Add(callaza_SboField.Name);
					}
				}
				else
				{
					// Quotes in the table name are doubled before it is put into the SQL template.
					string sSelect = callaza_i_sSelectUserFields.Replace("callaza_parameter(TableID)", callaza_a_sTableName.Replace("'", "''"));

					callaza_DataSupply = new CALLAZA.Base.DataSupply.CALLAZA_DataSupply(callaza_a_sboCompany, sSelect);

					if (callaza_DataSupply.CALLAZA_p_Rows.Count > 0)
					{
						foreach (CALLAZA.Base.DataSupply.CALLAZA_Row callaza_Row in callaza_DataSupply.CALLAZA_p_Rows)
						{
							// Each AliasID from the query gets "U_" prepended, so both routes are
							// meant to return field names in the same form.
							callaza_l_alFields.Add("U_" + callaza_Row.CALLAZA_p_Columns["AliasID"].CALLAZA_p_Value);
						}
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				// The COM objects are released from the innermost outward (fields, user fields,
				// table, tables), and then the DataSupply is disposed.
				if (callaza_SboFields != null)
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_SboFields);
					callaza_SboFields = null;
				}

				if (callaza_SboUserFields != null)
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_SboUserFields);
					callaza_SboUserFields = null;
				}

				if (callaza_SboUserTable != null)
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_SboUserTable);
					callaza_SboUserTable = null;
				}

				if (callaza_SboUserTables != null)
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_SboUserTables);
					callaza_SboUserTables = null;
				}

				if (callaza_DataSupply != null)
				{
					callaza_DataSupply.Dispose();
					callaza_DataSupply = null;
				}
			}

			return callaza_l_alFields;
		}

		public Int32 CALLAZA_m_GetFieldUID(string callaza_a_sTableName, string callaza_a_sFieldName)
		{
			CALLAZA.Base.DataSupply.CALLAZA_DataSupply callaza_DataSupplyCur = null;
			Int32 callaza_l_iFieldID = -1;

			try
			{
				// Removes "U_" in front of a namespace prefix to get the AliasID. With the prefix
				// "XY", "U_XYCode" becomes "XYCode", while a field that lacks either prefix keeps
				// its "U_".
				string sAliasID = callaza_a_sFieldName.Replace("U_" + CALLAZA_p_AddOn.CALLAZA_p_PrefixNamespace, CALLAZA_p_AddOn.CALLAZA_p_PrefixNamespace);

				if (CALLAZA_p_AddOn.CALLAZA_p_PrefixNamespace2 != "")
				{
					sAliasID = sAliasID.Replace("U_" + CALLAZA_p_AddOn.CALLAZA_p_PrefixNamespace2, CALLAZA_p_AddOn.CALLAZA_p_PrefixNamespace2);
				}

				// A null table name becomes an empty string, and quotes are doubled in both the
				// table name and the AliasID before they fill their placeholders.
				string sSelect = callaza_i_sSelectUserField.Replace("callaza_parameter(TableID)", (callaza_a_sTableName ?? "").Replace("'", "''")).Replace("callaza_parameter(AliasID)", sAliasID.Replace("'", "''"));

				callaza_DataSupplyCur = new CALLAZA.Base.DataSupply.CALLAZA_DataSupply(CALLAZA_p_SboCompany, sSelect);

				if (callaza_DataSupplyCur.CALLAZA_p_Rows.Count > 0)
				{
					// Only the first row's FieldID is used, and Int32.Parse throws on non-numeric
					// text, which is then rethrown. When the query finds no row, the method
					// returns -1.
					callaza_l_iFieldID = Int32.Parse(callaza_DataSupplyCur.CALLAZA_p_Rows[0].CALLAZA_p_Columns["FieldID"].CALLAZA_p_Value);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (callaza_DataSupplyCur != null)
				{
					callaza_DataSupplyCur.Dispose();
					callaza_DataSupplyCur = null;
				}
			}

			return callaza_l_iFieldID;
		}

		#endregion //DataBase

		#endregion
	}
}
