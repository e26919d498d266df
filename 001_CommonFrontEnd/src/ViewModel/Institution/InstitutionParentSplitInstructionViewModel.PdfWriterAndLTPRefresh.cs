/*
 * Builds PDF reports from grid data and keeps parent and split instruction rows in step with
 * broadcast ticks. ExportToPDf writes a titled table to a file with iTextSharp. It then reads that
 * file back, stamps a header, footer, page numbers, separator lines and a border onto every page,
 * and overwrites the file. On each tick, Refresh_LTP_MktVol updates the parent LTP columns and
 * condition flags, then Refresh_LTP_MKTVOL_VWAP_FOR_Splits fills the split-level LTP, VWAP and
 * volume properties for the selected parent. CalculateDeltaMktVolForSplits turns those into
 * per-split volume deltas and flags, sharing SetCondnPriceColorBasedonLTP with the parent loop.
 * Price data is read from BroadcastMasterMemory.objScripDetailsConDict by scrip code.
 */
#region Using

using CommonFrontEnd.Common;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.View;
using CommonFrontEnd.View.Institution;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.draw;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Threading;

using BroadcastMaster;
using System.IO;

#endregion
namespace CommonFrontEnd.ViewModel.Institution
{
    #region InstitutionParentSplitInstructionViewModel

    public partial class InstitutionParentSplitInstructionViewModel : BaseViewModel
    {
        #region Delegates
        /// <summary>
        /// Static, so every instance of the view model shares the same view reference.
        /// </summary>
        public static InstitutionParentSplitInstructionView institutionParentSplitInstructionView = null;
        public static Action<MemberTraderLoginStatus> OnMemberTraderLogOnLogOff = null;
        #endregion Delegates

        #region FIELDS
        /// <summary>
        /// Holds the name of a Visibility value as a string, starting as "Collapsed", not the enum
        /// itself.
        /// </summary>
        private static string _ButtonSFTPInParentInstructionVisibility = Visibility.Collapsed.ToString();
        private static bool _ParentInstructionVisibility = true;
        private static bool _ParentUploadVisibility = true;
        private static bool _SplitVisibility = true;
        private static bool _ButtonSplitVisibility = true;
        private static bool _ButtonBulkChangeVisibility = true;
        /// <summary>
        /// Static grid indexes, shared by every instance of the view model.
        /// </summary>
        public static int dgIndexForDataGridParentInstruction = 0;
        public static int dgIndexForDataGridSplitInstruction = 0;
        public static InstitutionParentSplitInstructionView mWindow = null;
        public static int CountInstr = 0; //count the changes made for Batch Instruction, for refreshing Alert Instruction tab.
        /// <summary>
        /// These lists are static, so their contents last across exports and instances. ExportToPDf
        /// takes its header and data lists as parameters and does not read these fields.
        /// </summary>
        public static List<string> Column_list_pdf_Header = new List<string>();
        public static List<string> Column_list_pdf_Header_split = new List<string>();
        public static List<string> Column_list_pdf_Data = new List<string>(); //GUI Row Data should always be added with highest priority i.e. First
        /// <summary>
        /// The three dictionaries below are static and shared by every instance. None of the
        /// methods below read or write them.
        /// </summary>
        private static Dictionary<int, List<int>> LocalSplitInstructionModel = new Dictionary<int, List<int>>();
        private static Dictionary<int, List<MainInstructionModel>> LocalSplitInfoDict = new Dictionary<int, List<MainInstructionModel>>();
        private static Dictionary<int, List<int>> DeepCopyLocalSplitInstructionModel = new Dictionary<int, List<int>>();
        public static Thread SplitInstThread = null;

        #endregion

        #region PROPERTIES

        public static INSTAuthenticationProcessor EInstituteParentInstructionProcessor = null;

        #endregion

        #region Public Methods


        /// <summary>
        /// Writes a PDF to FullPath, replacing any file there. Column_Data is flattened row by row,
        /// with Column_Header.Count cells per row. The width array is applied to the data table, so
        /// its length must match the column count. Any failure is shown in a message box and
        /// logged, so no exception leaves this method.
        /// </summary>
        public void ExportToPDf(string FullPath, string Title, string Header1, string Header2, List<string> Column_Header, List<string> Column_Data, float[] width)
        {
            try
            {
                //Using itextsharp

                iTextSharp.text.Document document = new iTextSharp.text.Document(iTextSharp.text.PageSize.Ledger, 5, 5, 40, 30);

                // Loads the font from a fixed path, embedded, with the CP1252 encoding. If the
                // file cannot be read, CreateFont throws and control goes to the catch block.
                iTextSharp.text.pdf.BaseFont bf = iTextSharp.text.pdf.BaseFont.CreateFont("c:/windows/fonts/verdana.ttf", iTextSharp.text.pdf.BaseFont.CP1252, true);


                iTextSharp.text.Font headingfont = new iTextSharp.text.Font(bf, 14, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Black);
                // The font names do not follow their colours: Red1Font and Red13Font are black,
                // and Bold13Font is blue and not bold.
                iTextSharp.text.Font Red1Font = new iTextSharp.text.Font(bf, 10, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Black); //Header
                iTextSharp.text.Font BlueFont = new iTextSharp.text.Font(bf, 10, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Blue); //FCCode, Time                
                iTextSharp.text.Font RedFont = new iTextSharp.text.Font(bf, 10, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Red); //Time

                iTextSharp.text.Font Red13Font = new iTextSharp.text.Font(bf, 12, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Black); //Header
                iTextSharp.text.Font Bold13Font = new iTextSharp.text.Font(bf, 12, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Blue); //FCCode, Time
                iTextSharp.text.Font Bold13Font_Deal_Data = new iTextSharp.text.Font(bf, 12, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Black); //FCCode, Time

                iTextSharp.text.Font RedFontConfidential = new iTextSharp.text.Font(bf, 10, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Gray);


                // A gray rule 1 point thick across 100% of the width, added under the title.
                Paragraph line = new Paragraph(new Chunk(new LineSeparator(1.0F, 100.0F, BaseColor.Gray, Element.ALIGN_LEFT, 1)));


                // FileMode.Create truncates any existing file. The writer must be attached to the
                // document before document.Open for the content to reach the stream.
                iTextSharp.text.pdf.PdfWriter writer = iTextSharp.text.pdf.PdfWriter.GetInstance(document, new System.IO.FileStream(FullPath, System.IO.FileMode.Create));
                //Document.
                document.Open();

                iTextSharp.text.Paragraph paragraph = new iTextSharp.text.Paragraph(Title, headingfont);
                paragraph.Alignment = Element.ALIGN_CENTER;
                paragraph.SpacingAfter = 5;
                document.Add(paragraph);
                document.Add(line);

                line.SetLeading(0f, 0f);
                paragraph.SpacingAfter = 5;



                // Two-column block under the title: Header1 with the date on the first row, and
                // Header2 with the time on the second. White borders make the cell edges invisible
                // on a white page.
                iTextSharp.text.pdf.PdfPTable pdfHeader = new iTextSharp.text.pdf.PdfPTable(2);
                pdfHeader.SpacingBefore = 5;
                pdfHeader.WidthPercentage = 100;


                iTextSharp.text.pdf.PdfPCell clientHeader = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(Header1, Bold13Font));
                clientHeader.PaddingLeft = 10;
                clientHeader.BorderColor = iTextSharp.text.BaseColor.White;
                pdfHeader.AddCell(clientHeader);
                // "dd/MM/yy" turns the 5th of March of a year ending in 24 into "05/03/24".
                clientHeader = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("Date: " + CommonFunctions.GetDate().ToString("dd/MM/yy"), Bold13Font));
                clientHeader.HorizontalAlignment = iTextSharp.text.Element.ALIGN_RIGHT;
                clientHeader.PaddingRight = 10;
                clientHeader.BorderColor = iTextSharp.text.BaseColor.White;
                pdfHeader.AddCell(clientHeader);
                clientHeader = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(Header2, Bold13Font));
                clientHeader.PaddingLeft = 10;
                clientHeader.BorderColor = iTextSharp.text.BaseColor.White;
                pdfHeader.AddCell(clientHeader);
                // "hh" is the 12-hour clock with no AM/PM marker, so 14:05:09 prints as
                // "02:05:09".
                clientHeader = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("Time: " + CommonFunctions.GetDate().ToString("hh:mm:ss"), Bold13Font));
                clientHeader.HorizontalAlignment = iTextSharp.text.Element.ALIGN_RIGHT;
                clientHeader.PaddingRight = 10;
                clientHeader.BorderColor = iTextSharp.text.BaseColor.White;
                clientHeader.PaddingBottom = 20;
                pdfHeader.AddCell(clientHeader);


                pdfHeader.DefaultCell.Border = iTextSharp.text.Rectangle.NO_BORDER;
                document.Add(pdfHeader);

                // The data table has one column per header entry. Data cells fill it left to right
                // and wrap to a new row after every Column_Header.Count cells.
                iTextSharp.text.pdf.PdfPTable pdfTable = new iTextSharp.text.pdf.PdfPTable(Column_Header.Count);
                pdfTable.WidthPercentage = 100;
                iTextSharp.text.Font font = iTextSharp.text.FontFactory.GetFont("Courier", 10);
                for (int j = 0; j < Column_Header.Count; j++)
                {
                    iTextSharp.text.pdf.PdfPCell pdfCell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(Column_Header[j], Red1Font));
                    pdfCell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_CENTER;
                    pdfCell.VerticalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_CENTER;
                    pdfCell.BackgroundColor = new iTextSharp.text.BaseColor(176, 224, 230);
                    pdfCell.Border = 0;

                    pdfTable.AddCell(pdfCell);

                    // Set on each pass through the loop with the same value, so the result is one
                    // repeated header row.
                    pdfTable.HeaderRows = 1; //Header for next page. Additional support for data more than one page.
                }

                // j1 is the 1-based row number, used to shade even rows. With 3 columns, cells 0
                // to 2 are row 1 and stay unshaded. After cell 2, (2+1)%3==0, so j1 becomes 2 and
                // cells 3 to 5 are shaded.
                int j1 = 1;
                for (int j = 0; j < Column_Data.Count; j++)
                {
                    iTextSharp.text.pdf.PdfPCell pdfCell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(Column_Data[j], Red1Font));
                    pdfCell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_CENTER;
                    pdfCell.VerticalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_CENTER;
                    pdfCell.Border = 0;
                    // The colour is chosen before j1 advances, so the last cell of a row keeps the
                    // same shading as the rest of that row.
                    if (j1 % 2 == 0)
                        pdfCell.BackgroundColor = new iTextSharp.text.BaseColor(195, 232, 188);

                    if ((j + 1) % Column_Header.Count == 0)
                        j1++;

                    pdfTable.AddCell(pdfCell);
                    // Runs for every cell with the same array. A width array whose length differs
                    // from the column count throws here, and control goes to the catch block.
                    pdfTable.SetWidths(width);

                }
                document.Add(pdfTable);

                // Closing finishes the PDF in FullPath. The stamping pass below reads that file
                // back, so it must come after this call.
                document.Close();

                // The finished file is read into memory, so the stamper can write its output to a
                // MemoryStream instead of to the file it is reading.
                byte[] bytes = System.IO.File.ReadAllBytes(FullPath);
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                {
                    iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(bytes);
                    using (iTextSharp.text.pdf.PdfStamper stamper = new iTextSharp.text.pdf.PdfStamper(reader, stream))
                    {
                        // PdfReader numbers pages from 1, so the loop runs from 1 to NumberOfPages
                        // inclusive.
                        int pages = reader.NumberOfPages;
                        for (int i = 1; i <= pages; i++)
                        {

                            // Every page uses the Ledger size from the constructor, so each page
                            // gets a fresh copy of the same rectangle. The copy is later shrunk
                            // for the border.
                            iTextSharp.text.Rectangle pageSize = new iTextSharp.text.Rectangle(document.PageSize);

                            // Header text starts 10 points in from the left and 20 below the top.
                            // The date starts 100 points in from the right edge and is
                            // left-aligned from there.
                            float headerLeftMarginOffset = pageSize.Left + 10;
                            float headerTopMarginOffset = pageSize.Top - 20;
                            float headerRightMarginOffset = pageSize.Right - 10 - 90;
                            // Under-content is drawn beneath the page's existing content. Header
                            // text and lines below use over-content and are drawn on top.
                            var cb = stamper.GetUnderContent(i);

                            // Footer x positions (650 and 1200) and the y position of 15 are fixed
                            // points and do not follow pageSize. "Page i / n" is right-aligned so
                            // it ends at x 1200.
                            iTextSharp.text.pdf.ColumnText.ShowTextAligned(cb, Element.ALIGN_RIGHT, new iTextSharp.text.Phrase("-- Confidential --", RedFontConfidential), 650f, 15, 0f); //Bottom
                            iTextSharp.text.pdf.ColumnText.ShowTextAligned(cb, Element.ALIGN_RIGHT, new iTextSharp.text.Phrase("Page " + i.ToString() + " / " + pages.ToString(), RedFontConfidential), 1200f, 15, 0f); //Bottom                            

                            // Header2 and the date are repeated at the top of every page, page 1
                            // included, which also shows the full header table.
                            iTextSharp.text.pdf.ColumnText.ShowTextAligned(stamper.GetOverContent(i), Element.ALIGN_LEFT, new iTextSharp.text.Phrase(Header2, RedFontConfidential), headerLeftMarginOffset, headerTopMarginOffset, 0);
                            iTextSharp.text.pdf.ColumnText.ShowTextAligned(stamper.GetOverContent(i), Element.ALIGN_LEFT, new iTextSharp.text.Phrase("Date: " + CommonFunctions.GetDate().ToString("dd/MM/yy"), RedFontConfidential), headerRightMarginOffset, headerTopMarginOffset, 0);
                            
                            // Two light gray lines, one 25 points below the top edge and one 30
                            // points above the bottom edge. They are queued with MoveTo/LineTo and
                            // drawn together by one Stroke.
                            PdfContentByte cbHeader = stamper.GetOverContent(i);
                            cbHeader.SetColorStroke(BaseColor.LightGray);
                            cbHeader.MoveTo(5f, pageSize.Height - 25);
                            cbHeader.LineTo(pageSize.Width - 5f, pageSize.Height - 25);
                            cbHeader.MoveTo(5f, pageSize.GetBottom(30f));
                            cbHeader.LineTo(pageSize.Width - 5f, pageSize.GetBottom(30f));                                                        
                            cbHeader.Stroke();

                            // Shrinks the rectangle to draw the border. Left gains 5 and right
                            // loses 5. Top loses 40 - 35 = 5 and bottom gains 30 - 25 = 5. The
                            // black border therefore sits 5 points inside every page edge.
                            pageSize.Left += document.LeftMargin;
                            pageSize.Right -= document.RightMargin;
                            pageSize.Top -= document.TopMargin - 35f; //Restrict the Header
                            pageSize.Bottom += document.BottomMargin - 25f; //Restrict the Footer
                            cbHeader.SetColorStroke(BaseColor.Black);
                            cbHeader.Rectangle(pageSize.Left, pageSize.Bottom, pageSize.Width, pageSize.Height);
                            cbHeader.Stroke();


                        }
                    }

                    // The using block above disposes the stamper, which writes the finished PDF
                    // into the stream. ToArray is called after that block, so it gets the complete
                    // stamped file.
                    bytes = stream.ToArray();
                }
                // Replaces the unstamped file with the stamped bytes.
                System.IO.File.WriteAllBytes(FullPath, bytes);
            }
            catch (Exception ex)
            {
                // Shows the full exception text, stack trace included, prefixed by the report
                // title.
                MessageBox.Show(Title + " :  " + ex.ToString());
                ExceptionUtility.LogError(ex);
            }
        }


        /// <summary>
        /// Handles one broadcast tick: every parent row whose ZALVITRO or NSE code matches the ticked
        /// scrip gets its LTP for that exchange updated and its condition flag worked out again.
        /// The selected split grid is then refreshed.
        /// </summary>
        private void Refresh_LTP_MktVol(ScripDetails obj)
        {
            try
            {
                string Scrip_Exchange = string.Empty;
                if (ParentInstructionList != null)
                {
                    // Iterates a copy of the list, so rows added or removed during the loop do not
                    // break the enumeration. Each row in the copy is the same object as in the
                    // list, so updates still reach the grid.
                    foreach (ParentInstructionModel PInstruction in ParentInstructionList.ToList())
                    {
                        long ParentScripCode;

                        ParentScripCode = CommonFunctions.GetScripCodeFromScripID(PInstruction.ScripID);
                        // The exchange string is compared below against "ALL" and the upper-case
                        // names of ZALVITRO and NSE.
                        Scrip_Exchange = CommonFunctions.GetExchangeFromScripcode(ParentScripCode);

                        //Refresh ZALVITRO

                        long NSEScripCode = 0;
                        // For a scrip traded on both exchanges, the parent code is the ZALVITRO code
                        // and the matching NSE token is looked up. For an NSE-only scrip, the
                        // parent code is the NSE token. For anything else, NSEScripCode stays 0.
                        if (Scrip_Exchange == "ALL")
                        {
                            NSEScripCode = CommonFunctions.GetNSEScripCodeForZALVITROScripCode(ParentScripCode).Item1;
                        }
                        else if (Scrip_Exchange == Enumerations.Exchange.NSE.ToString().ToUpper())
                        {
                            NSEScripCode = ParentScripCode;
                        }



                        // The tick is compared with the parent code. For an NSE-only scrip that
                        // code is the NSE token, which the range check below excludes.
                        if (ParentScripCode == obj.ScriptCode_ZalvitroToken_NseToken)
                        {
                            // Only codes above 500000 are read as ZALVITRO; this keeps an NSE token
                            // equal to the tick from writing into the ZALVITRO column.
                            if ((ParentScripCode > 500000) && (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(ParentScripCode))))
                            {
                                string LTPPrice = CommonFunctions.GetLTPBCast(Convert.ToInt32(ParentScripCode));
                                // A zero price, in any of the three formats, is shown as an empty
                                // cell, not a number.
                                if ((LTPPrice == "0" || LTPPrice == "0.00") || LTPPrice == "0.0000")
                                {
                                    LTPPrice = string.Empty;
                                }
                                // The ZALVITRO column is written only for ZALVITRO or "ALL"
                                // scrips.
                                if (Scrip_Exchange == Enumerations.Exchange.ZALVITRO.ToString().ToUpper() || Scrip_Exchange == "ALL")
                                {
                                    PInstruction.ParentLTPBSE = LTPPrice;
                                }
                            }
                        }

                        if (NSEScripCode == obj.ScriptCode_ZalvitroToken_NseToken)
                        {
                            if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(obj.ScriptCode_ZalvitroToken_NseToken)))
                            {
                                // The NSE rate is stored scaled by 100 and printed with two
                                // decimals, so 12345 becomes "123.45". The ZALVITRO price above
                                // comes from GetLTPBCast.
                                var LTP = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(obj.ScriptCode_ZalvitroToken_NseToken)].LastTradeRate_l) / 100);
                                if ((LTP == "0" || LTP == "0.00") || LTP == "0.0000")
                                {
                                    LTP = string.Empty;
                                }
                                if (Scrip_Exchange == Enumerations.Exchange.NSE.ToString().ToUpper() || Scrip_Exchange == "ALL")
                                {
                                    PInstruction.ParentLTPNSE = LTP;
                                }
                            }
                        }



                        //Get Colourred  row for parent
                        PInstruction.ParentColor = SetCondnPriceColorBasedonLTP(ParentScripCode, PInstruction.BuyOrSell.ToUpper(),
                                                                              PInstruction.ConditionPrice, PInstruction.ParentLTPBSE, PInstruction.ParentLTPNSE, Scrip_Exchange);
                    }
                    // Runs once per tick after all parents are processed, and only when
                    // ParentInstructionList is not null.
                    Refresh_LTP_MKTVOL_VWAP_FOR_Splits(obj);
                }

            }
            catch (Exception ex)
            {
                // Rows updated before the failure keep their new values, and the split refresh is
                // skipped for this tick.
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Applies the same tick matching as the parent loop, but only for
        /// SelectedParentInstruction, and writes to the split-level properties rather than to a
        /// row. Scrip_Exchange, when given, replaces the exchange lookup. With no selection the
        /// method does nothing. It has no catch of its own, so errors go to the caller's handler.
        /// </summary>
        private void Refresh_LTP_MKTVOL_VWAP_FOR_Splits(ScripDetails obj, string Scrip_Exchange = null)
        {
            string ExchangeScripCode = string.Empty;
            long ParentScripCode = 0;
            long NSEScripCode = 0;
            if (SelectedParentInstruction != null)
            {
                ParentScripCode = CommonFunctions.GetScripCodeFromScripID(SelectedParentInstruction.ScripID);
                if (Scrip_Exchange == null)
                {
                    ExchangeScripCode = CommonFunctions.GetExchangeFromScripcode(ParentScripCode);
                }
                else
                {
                    ExchangeScripCode = Scrip_Exchange;
                }


                if (ExchangeScripCode == "ALL")
                {
                    NSEScripCode = CommonFunctions.GetNSEScripCodeForZALVITROScripCode(ParentScripCode).Item1;
                }
                else if (ExchangeScripCode == Enumerations.Exchange.NSE.ToString().ToUpper())
                {
                    NSEScripCode = ParentScripCode;
                }



                if (ParentScripCode == obj.ScriptCode_ZalvitroToken_NseToken)
                {
                    // The same range check as in the parent loop keeps an NSE token from being
                    // written to the ZALVITRO properties.
                    if ((ParentScripCode > 500000) && (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(ParentScripCode))))
                    {
                        string LTPPrice = CommonFunctions.GetLTPBCast(Convert.ToInt32(ParentScripCode));
                        if ((LTPPrice == "0" || LTPPrice == "0.00") || LTPPrice == "0.0000")
                        {
                            LTPPrice = string.Empty;
                        }

                        // The ZALVITRO VWAP is scaled with the decimal places looked up for the scrip,
                        // while the NSE VWAP below is always divided by 100.
                        int StartScrip_DecitoNumeric = CommonFunctions.GetDecimal(
                           (int)ParentScripCode, Enumerations.Exchange.ZALVITRO, Enumerations.Segment.Equity);

                        // The dictionary is indexed by the tick code, which equals ParentScripCode
                        // inside this branch.
                        string VWAP = CommonFunctions.GetValueInDecimal(
                                        Convert.ToInt64(BroadcastMasterMemory.objScripDetailsConDict[obj.ScriptCode_ZalvitroToken_NseToken].WtAvgRate_l), StartScrip_DecitoNumeric);

                        long MKTVol = CommonFunctions.GetMktVolBasedonScripcode(obj.ScriptCode_ZalvitroToken_NseToken.ToString());

                        if (ExchangeScripCode == Enumerations.Exchange.ZALVITRO.ToString().ToUpper() || ExchangeScripCode == "ALL")
                        {

                            SplitLTPBSE = LTPPrice;
                            SplitVWAPBSE = VWAP;

                            // A market volume of zero or less is shown as empty.
                            SplitMKTVOLBSE = MKTVol <= 0 ? string.Empty : MKTVol.ToString();


                        }
                    }
                }

                if (NSEScripCode == obj.ScriptCode_ZalvitroToken_NseToken)
                {
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(obj.ScriptCode_ZalvitroToken_NseToken)))
                    {

                        string LTP = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[obj.ScriptCode_ZalvitroToken_NseToken].LastTradeRate_l) / 100);

                        if ((LTP == "0" || LTP == "0.00") || LTP == "0.0000")
                        {
                            LTP = string.Empty;
                        }

                        // The NSE VWAP uses the same scale-by-100 rule as the NSE LTP. A zero
                        // value is shown as empty.
                        string VWAP = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[obj.ScriptCode_ZalvitroToken_NseToken].WtAvgRate_l) / 100);
                        if ((VWAP == "0" || VWAP == "0.00") || VWAP == "0.0000")
                        {
                            VWAP = string.Empty;
                        }
                        long MKTVol = CommonFunctions.GetMktVolBasedonScripcode(obj.ScriptCode_ZalvitroToken_NseToken.ToString());


                        if (ExchangeScripCode == Enumerations.Exchange.NSE.ToString().ToUpper() || ExchangeScripCode == "ALL")
                        {
                            SplitLTPNSE = LTP;
                            SplitVWAPNSE = VWAP;
                            SplitMKTVOLNSE = MKTVol <= 0 ? string.Empty : MKTVol.ToString();
                        }
                    }
                }
                // Called on every tick, even one that matched neither code. It then works with the
                // split-level values from earlier ticks, so the split flags and deltas are
                // refreshed each time.
                CalculateDeltaMktVolForSplits(obj, SplitLTPBSE, SplitLTPNSE, SplitMKTVOLBSE, SplitMKTVOLNSE, ExchangeScripCode);
            }
        }

        /// <summary>
        /// Returns true when the LTP has crossed the condition price: above it for "B", below it
        /// for "S". Both comparisons are strict, so a buy at condition "100" with LTP "100.00" is
        /// not met. An empty or zero LTP never counts. Other BuyOrSell values, an empty exchange or
        /// an unparseable number all give false.
        /// </summary>
        public static bool SetCondnPriceColorBasedonLTP(long ScripCode, string BuyOrSell, string ConditionPrice, string LTPBSE, string LTPNSE, string Scrip_Exchange = null)
        {
            bool ConditionSatisfied = false;
            try
            {
                // Convert.ToDecimal parses with the current culture. An empty condition price
                // counts as 0, so a buy is met by any non-zero LTP.
                decimal ConditionPriceDec = string.IsNullOrEmpty(ConditionPrice) ? 0 : Convert.ToDecimal(ConditionPrice);
                decimal LTPPriceDecZALVITRO = string.IsNullOrEmpty(LTPBSE) ? 0 : Convert.ToDecimal(LTPBSE);
                decimal LTPPriceDecNSE = string.IsNullOrEmpty(LTPNSE) ? 0 : Convert.ToDecimal(LTPNSE);

                string ExchangeScripCode = string.Empty;
                if (Scrip_Exchange == null)
                {
                    ExchangeScripCode = CommonFunctions.GetExchangeFromScripcode(ScripCode);
                }
                else
                {
                    ExchangeScripCode = Scrip_Exchange;
                }

                // Any exchange string other than ZALVITRO or NSE, "ALL" included, takes the last
                // branch.
                if (!string.IsNullOrEmpty(ExchangeScripCode))
                {
                    if (ExchangeScripCode == Enumerations.Exchange.ZALVITRO.ToString().ToUpper())
                    {
                        switch (BuyOrSell)

                        {
                            default:
                                ConditionSatisfied = false;
                                break;
                            case "B":

                                if (LTPPriceDecZALVITRO != 0 && LTPPriceDecZALVITRO > ConditionPriceDec)
                                {
                                    ConditionSatisfied = true;
                                }
                                else
                                {
                                    ConditionSatisfied = false;
                                }
                                break;
                            case "S":

                                if (LTPPriceDecZALVITRO != 0 && LTPPriceDecZALVITRO < ConditionPriceDec)
                                {
                                    ConditionSatisfied = true;
                                }
                                else
                                {
                                    ConditionSatisfied = false;
                                }
                                break;
                        }
                    }
                    else if (ExchangeScripCode == Enumerations.Exchange.NSE.ToString().ToUpper())
                    {
                        switch (BuyOrSell)

                        {
                            default:
                                ConditionSatisfied = false;
                                break;
                            case "B":

                                if (LTPPriceDecNSE != 0 && LTPPriceDecNSE > ConditionPriceDec)
                                {
                                    ConditionSatisfied = true;
                                }
                                else
                                {
                                    ConditionSatisfied = false;
                                }
                                break;
                            case "S":

                                if (LTPPriceDecNSE != 0 && LTPPriceDecNSE < ConditionPriceDec)
                                {
                                    ConditionSatisfied = true;
                                }
                                else
                                {
                                    ConditionSatisfied = false;
                                }
                                break;
                        }
                    }
                    else
                    {
                        // A scrip listed on both exchanges needs both LTPs to be known and both to
                        // cross. For example, a buy with condition 100, ZALVITRO at 101 and NSE at 99
                        // is not met.
                        switch (BuyOrSell)

                        {
                            default:
                                ConditionSatisfied = false;
                                break;
                            case "B":

                                if (LTPPriceDecZALVITRO != 0 && LTPPriceDecNSE != 0 && LTPPriceDecZALVITRO > ConditionPriceDec && LTPPriceDecNSE > ConditionPriceDec)
                                {
                                    ConditionSatisfied = true;
                                }
                                else
                                {
                                    ConditionSatisfied = false;
                                }
                                break;
                            case "S":

                                if (LTPPriceDecZALVITRO != 0 && LTPPriceDecNSE != 0 && LTPPriceDecZALVITRO < ConditionPriceDec && LTPPriceDecNSE < ConditionPriceDec)
                                {
                                    ConditionSatisfied = true;
                                }
                                else
                                {
                                    ConditionSatisfied = false;
                                }
                                break;
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
                ConditionSatisfied = false;
            }

            return ConditionSatisfied;
        }

        /// <summary>
        /// For each split row that is not Deleted, Rejected or R, sets the volume delta since the
        /// split's first recorded volume, floored at 0. For example, a current volume of 15000 and
        /// a first volume of 12000 give 3000, and a current value of 10000 gives 0. The condition
        /// flag is then recomputed from the LTPs passed in, which belong to the selected parent.
        /// </summary>
        private void CalculateDeltaMktVolForSplits(ScripDetails obj, string LTPBSE, string LTPNSE, string CurrentMKTVolZALVITRO, string CurrentMKTVolNSE, string Scrip_Exchange = null)
        {
            try
            {
                if (SplitInstructionList != null)
                {
                    foreach (MainInstructionModel SInstruction in SplitInstructionList.ToList())
                    {
                        long ScripCode = 0;
                        // An empty volume becomes "0" so Convert.ToInt64 does not throw. The
                        // parameter keeps that value for the remaining rows.
                        if (string.IsNullOrEmpty(CurrentMKTVolZALVITRO))
                        {
                            CurrentMKTVolZALVITRO = "0";

                        }
                        if (string.IsNullOrEmpty(CurrentMKTVolNSE))
                        {
                            CurrentMKTVolNSE = "0";

                        }

                        // Rows in these three statuses keep their previous delta and colour flag.
                        if (((SInstruction.InstructionStatus != Model.Institution.InstructionStatus.Deleted) &&
                        (SInstruction.InstructionStatus != Model.Institution.InstructionStatus.Rejected)) && (SInstruction.InstructionStatus != Model.Institution.InstructionStatus.R))
                        {
                            ScripCode = CommonFunctions.GetScripCodeFromScripID(SInstruction.ScripID);

                            string ExchangeScripCode = string.Empty;
                            if (Scrip_Exchange == null)
                            {
                                ExchangeScripCode = CommonFunctions.GetExchangeFromScripcode(ScripCode);
                            }
                            else
                            {
                                ExchangeScripCode = Scrip_Exchange;
                            }

                            if (!string.IsNullOrEmpty(ExchangeScripCode))
                            {
                                if (ExchangeScripCode == Enumerations.Exchange.ZALVITRO.ToString().ToUpper())
                                {
                                    // With an empty current volume, "0" gives a negative
                                    // difference, which the floor turns into a delta of 0.
                                    long CurrentMktVol = Convert.ToInt64(CurrentMKTVolZALVITRO);
                                    long DiffMktVol = CurrentMktVol - SInstruction.MktVolZALVITRO_First;
                                    SInstruction.DeltaMktVolZALVITRO = DiffMktVol < 0 ? 0 : DiffMktVol;
                                }
                                else if (ExchangeScripCode == Enumerations.Exchange.NSE.ToString().ToUpper())
                                {
                                    long CurrentMktVol1 = Convert.ToInt64(CurrentMKTVolNSE);
                                    long DiffMktVol1 = CurrentMktVol1 - SInstruction.MktVolNSE_First;
                                    SInstruction.DeltaMktVolNSE = DiffMktVol1 < 0 ? 0 : DiffMktVol1;

                                }
                                else
                                {
                                    long CurrentMktVol = Convert.ToInt64(CurrentMKTVolZALVITRO);
                                    long DiffMktVol = CurrentMktVol - SInstruction.MktVolZALVITRO_First;
                                    SInstruction.DeltaMktVolZALVITRO = DiffMktVol < 0 ? 0 : DiffMktVol;

                                    string NSEScripCode = CommonFunctions.GetNSEScripCodeForZALVITROScripCode(Convert.ToInt64(ScripCode)).Item1.ToString();


                                    long CurrentMktVol1 = Convert.ToInt64(CurrentMKTVolNSE);
                                    long DiffMktVol1 = CurrentMktVol1 - SInstruction.MktVolNSE_First;
                                    SInstruction.DeltaMktVolNSE = DiffMktVol1 < 0 ? 0 : DiffMktVol1;

                                }
                            }

                            // Every split uses the same LTPs, so splits with different condition
                            // prices differ only through ConditionPrice and BuyOrSell.
                            SInstruction.SplitColor = SetCondnPriceColorBasedonLTP(ScripCode, SInstruction.BuyOrSell, SInstruction.ConditionPrice, LTPBSE, LTPNSE, ExchangeScripCode);

                        }
                    }

                }

            }

            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }

        }


        /// <summary>
        /// Fills in the ZALVITRO LTP of every parent from the broadcast memory; a missing or zero rate
        /// leaves the cell empty.
        /// </summary>
        private void RefreshLTPForZALVITROFirst()
        {

            if (ParentInstructionList != null)
            {
                // Iterates the live list, unlike the tick handler, so the list must not change
                // during this loop.
                foreach (ParentInstructionModel PInstruction in ParentInstructionList)
                {
                    //LTP 1st Calculation
                    string LTP = string.Empty;

                    long ZalvitroScripCode;

                    // The ZALVITRO code comes from the ScripID, whichever exchange the parent is on.
                    ZalvitroScripCode = CommonFunctions.GetScripCode(PInstruction.ScripID, Enumerations.Exchange.ZALVITRO, Enumerations.Segment.Equity);

                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(ZalvitroScripCode)))
                    {
                        // The rate is divided by 100, so 250075 becomes "2500.75".
                        LTP = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(ZalvitroScripCode)].LastTradeRate_l) / 100);

                        if ((LTP == "0" || LTP == "0.00") || LTP == "0.0000")
                        {
                            LTP = string.Empty;
                        }
                    }

                    // Written even when the scrip is not in the dictionary, which clears any
                    // earlier value to empty.
                    PInstruction.ParentLTPBSE = LTP;
                }
            }
        }


        #endregion

        /// <summary>
        /// Compares an incoming parent update with the row on screen, field by field. Fields that
        /// differ get a "Yellow" back colour and fields that match get "Transparent". The grid
        /// position is used as an index into ParentInstructionList, which relies on the grid
        /// showing the list in the same order. The sound alert plays once per call, and only when
        /// the row is found.
        /// </summary>
        public void ChangeColour(ParentInstructionModel received, ParentInstructionModel existing)
        {
            //Get Underlying View
            InstitutionParentSplitInstructionView view = System.Windows.Application.Current.Windows.OfType<InstitutionParentSplitInstructionView>().FirstOrDefault();

            // Nothing happens if either model is null or no window of this view type is open.
            if (received != null && existing != null && view != null)
            {
                try
                {
                    int rowindex = -1;
                    // IndexOf compares against the object held in the grid, so existing must be
                    // the same row instance. A copy returns -1 and the method does nothing.
                    rowindex = view.DataGridParentInstruction.Items.IndexOf(existing);
                    string yellow = "Yellow";
                    string transparent = "Transparent";
                    if (rowindex != -1)
                    {

                        if (received.Quantity != existing.Quantity)
                            ParentInstructionList[rowindex].QuantityBackColor = yellow;
                        else
                            ParentInstructionList[rowindex].QuantityBackColor = transparent;

                        if (received.Price != existing.Price)
                            ParentInstructionList[rowindex].PriceBackColor = yellow;
                        else
                            ParentInstructionList[rowindex].PriceBackColor = transparent;

                        if (received.PriceCondition != existing.PriceCondition)
                            ParentInstructionList[rowindex].PriceCndBackColor = yellow;
                        else
                            ParentInstructionList[rowindex].PriceCndBackColor = transparent;

                        if (received.ConditionPrice != existing.ConditionPrice)
                        {
                            // The condition flag is cleared in both branches, so the row shows as
                            // not met until the next tick recomputes it.
                            ParentInstructionList[rowindex].ParentColor = false;
                            ParentInstructionList[rowindex].CndPriceBackColor = yellow;
                        }
                        else
                        {
                            ParentInstructionList[rowindex].ParentColor = false;
                            ParentInstructionList[rowindex].CndPriceBackColor = transparent;

                        }

                        if (received.Account != existing.Account)
                            ParentInstructionList[rowindex].AccountBackColor = yellow;
                        else
                            ParentInstructionList[rowindex].AccountBackColor = transparent;

                        if (received.Remarks != existing.Remarks)
                            ParentInstructionList[rowindex].RemarksBackColor = yellow;
                        else
                            ParentInstructionList[rowindex].RemarksBackColor = transparent;

                        if (received.InternalRemarks != existing.InternalRemarks)
                            ParentInstructionList[rowindex].InternalRemarksBackColor = yellow;
                        else
                            ParentInstructionList[rowindex].InternalRemarksBackColor = transparent;



                        //Sound Alert
                        CommonFunctions.SoundAlert("INTSRUCTMSG");

                    }
                }
                catch (Exception ex)
                {
                    // A failure partway through leaves the colours set so far in place and skips
                    // the sound alert.
                    ExceptionUtility.LogError(ex);
                }
            }
        }

    }

    #endregion

}
