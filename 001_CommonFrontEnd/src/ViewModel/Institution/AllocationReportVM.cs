/*
 * Builds and filters the rows of an allocation report grid and can save them to a CSV file. Rows
 * come from two shared dictionaries, AllocationVM.objAllocationDict for parent allocations and
 * SplitAllocationVM.objFullListDict for split allocations. Each row is joined by instruction ID
 * with the instruction memories on MainWindowVM.GetInstance to fill quantities, side, scrip and
 * names. The ParentID and SplitID flags pick one of the two modes and switch each other off.
 * Whether the terminal is an institution terminal decides the source memory, the visible columns
 * and the CSV layout. A single instance is reached through GetInstance, and the window reference
 * and column visibility strings are static, so every caller shares them.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Institution;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace CommonFrontEnd.ViewModel.Institution
{
    /// <summary>
    /// Instance members are normally reached through the GetInstance singleton. The static members,
    /// namely the window reference and the visibility strings, are shared however many instances
    /// exist.
    /// </summary>
    public class AllocationReportVM : BaseViewModel
    {
        /// <summary>
        /// Reassigned from Application.Current.Windows by the constructor and by CloseWindowOnEsc,
        /// and looked up lazily by SelectedAllocationReport. It stays null while no
        /// AllocationReport window is open.
        /// </summary>
        public static AllocationReport objallocationreport; // object for UI
        /// <summary>
        /// Created once in the constructor and afterwards only cleared and refilled, so anything
        /// bound to it keeps the same collection. UpdateDatagrid and FilterDataNew both call Clear
        /// on it, so it must exist before either runs.
        /// </summary>
        private ObservableCollection<AllocationReportModel> _AllocationReportList; // collection for datagrid
        private AllocationReportModel _selectedAllocationReport;
        /// <summary>
        /// Backing field for GetInstance; it stays null until the first access.
        /// </summary>
        public static AllocationReportVM _getinstance;

        /// <summary>
        /// The grid's SelectedIndex at the last non-null selection. It is not reset when the
        /// selection becomes null, so it keeps the previous index then.
        /// </summary>
        public int dgIndex = 0;

        /// <summary>
        /// Field initializers run before the constructor body, so this holds the first open
        /// AllocationReport window at construction, or null when none is open yet. The constructor
        /// changes column visibility only when this is non-null.
        /// </summary>
        private AllocationReport mWindow = Application.Current.Windows.OfType<AllocationReport>().FirstOrDefault();

        public ObservableCollection<AllocationReportModel> AllocationReportList { get => _AllocationReportList; set { _AllocationReportList = value; NotifyPropertyChanged(nameof(AllocationReportList)); } }
        /// <summary>
        /// Besides storing the row, a non-null selection records the grid's current index in
        /// dgIndex. Clearing the selection only stores null and notifies.
        /// </summary>
        public AllocationReportModel SelectedAllocationReport
        {
            get => _selectedAllocationReport;
            set
            {
                _selectedAllocationReport = value;
                if (_selectedAllocationReport != null)
                {
                    // Finds the window lazily, because the static reference can still be null when
                    // a selection arrives before the constructor or CloseWindowOnEsc has set it.
                    if (objallocationreport == null)
                        objallocationreport = Application.Current.Windows.OfType<AllocationReport>().FirstOrDefault();
                    dgIndex = objallocationreport.DataGridSInstruction.SelectedIndex;
                }
                NotifyPropertyChanged(nameof(SelectedAllocationReport));
            }
        }

        /// <summary>
        /// getting object of viewmodel
        /// </summary>
        public static AllocationReportVM GetInstance
        {
            get
            {
                // The first access runs the constructor, which builds the grid and may show the
                // "No Records are present" box. Every later access returns that same object.
                if (_getinstance == null)
                {
                    _getinstance = new AllocationReportVM();
                }
                return _getinstance;
            }
        }

        /// <summary>
        /// Refreh command
        /// </summary>
        private RelayCommand _RefreshCommand;
        /// <summary>
        /// Each command is created on its first get and cached in its backing field, so bindings
        /// always receive the same RelayCommand instance.
        /// </summary>
        public RelayCommand RefreshCommand
        {
            get
            {
                return _RefreshCommand ?? (_RefreshCommand = new RelayCommand(e => OnClickOfRefresh()) { });
            }
        }
        private RelayCommand _ExportToExcelAllocationReport;
        public RelayCommand ExportToExcelAllocationReport
        {
            get
            {
                return _ExportToExcelAllocationReport ??
                  (_ExportToExcelAllocationReport = new RelayCommand(e => ExportToExcelAllocationReport1())
                  { });
            }
        }

        /// <summary>
        /// Bound so that Esc hides the report window and returns focus, rather than closing it.
        /// </summary>
        public RelayCommand CloseWindowOnEscCommand => _closeWindowOnEscCommand ?? (_closeWindowOnEscCommand = new RelayCommand(e => CloseWindowOnEsc()) { });
        private RelayCommand _closeWindowOnEscCommand;
        private RelayCommand _FocusLost;
        /// <summary>
        /// The command parameter is passed through but ignored. Losing focus, for example leaving a
        /// filter box, reruns the filters on the current filter texts.
        /// </summary>
        public RelayCommand FocusLost { get { return _FocusLost ?? (_FocusLost = new RelayCommand(e => OnLostFocus(e)) { }); } }
        public void OnLostFocus(object e)
        {
            FilterData();
        }


        private RelayCommand _myLocationChanged;
        /// <summary>
        /// Hands the command parameter straight to CommonFunctions.SetWindowsLocation. This class
        /// does not interpret it.
        /// </summary>
        public RelayCommand myLocationChanged => _myLocationChanged ?? (_myLocationChanged = new RelayCommand(e => CommonFunctions.SetWindowsLocation(e)) { });



        private bool _ParentID;

        /// <summary>
        /// Selects parent mode, in which each row is a submitted scheme allocation of a parent
        /// instruction. It is mutually exclusive with SplitID.
        /// </summary>
        public bool ParentID
        {
            get { return _ParentID; }
            set
            {
                _ParentID = value;
                // Only a true value acts: it clears SplitID and rebuilds the grid. Setting SplitID
                // to false re-enters that setter, which only notifies, so the two setters do not
                // loop. Setting ParentID to false by itself leaves both flags false and the grid
                // as it was.
                if (value)
                {
                    SplitID = false;
                    UpdateDatagrid();
                }

                NotifyPropertyChanged(nameof(ParentID));
            }
        }

        private bool _SplitID;

        public bool SplitID
        {
            get { return _SplitID; }
            set
            {
                _SplitID = value;
                // Mirror of the ParentID setter: a true value clears ParentID and rebuilds the
                // grid from the split dictionary, while a false value only stores and notifies.
                if (value)
                {
                    ParentID = false;
                    UpdateDatagrid();
                }

                NotifyPropertyChanged(nameof(SplitID));
            }
        }

        private static string _ParentIDVisibility;

        /// <summary>
        /// Static, so every instance and binding sees one value, and the setter raises
        /// NotifyStaticPropertyChanged instead of the instance event. VisibilitySet writes
        /// "Visible" or "Collapsed" here, as well as in SplitIDVisibility and Groupboxvisibility,
        /// depending on the terminal type.
        /// </summary>
        public static string ParentIDVisibility
        {
            get { return _ParentIDVisibility; }
            set
            {
                _ParentIDVisibility = value;
                NotifyStaticPropertyChanged(nameof(ParentIDVisibility));
            }
        }

        private static string _ParentID1Visibility;

        /// <summary>
        /// Like ParentIDVisibility, each of these static strings only stores its value and raises
        /// the static change notice under its own name.
        /// </summary>
        public static string ParentID1Visibility
        {
            get { return _ParentID1Visibility; }
            set
            {
                _ParentID1Visibility = value;
                NotifyStaticPropertyChanged(nameof(ParentID1Visibility));
            }
        }
        private static string _SplitID1Visibility;

        public static string SplitID1Visibility
        {
            get { return _SplitID1Visibility; }
            set
            {
                _SplitID1Visibility = value;
                NotifyStaticPropertyChanged(nameof(SplitID1Visibility));
            }
        }
        private static string _Groupboxvisibility;

        public static string Groupboxvisibility
        {
            get { return _Groupboxvisibility; }
            set
            {
                _Groupboxvisibility = value;
                NotifyStaticPropertyChanged(nameof(Groupboxvisibility));
            }
        }
        private static string _ParentQuantityVisibility;

        public static string ParentQuantityVisibility
        {
            get { return _ParentQuantityVisibility; }
            set
            {
                _ParentQuantityVisibility = value;
                NotifyStaticPropertyChanged(nameof(ParentQuantityVisibility));
            }
        }
        private static string _ParentTradedQuantityVisibility;

        public static string ParentTradedQuantityVisibility
        {
            get { return _ParentTradedQuantityVisibility; }
            set
            {
                _ParentTradedQuantityVisibility = value;
                NotifyStaticPropertyChanged(nameof(ParentTradedQuantityVisibility));
            }
        }
        private static string _SchemeNameVisibility;

        public static string SchemeNameVisibility
        {
            get { return _SchemeNameVisibility; }
            set
            {
                _SchemeNameVisibility = value;
                NotifyStaticPropertyChanged(nameof(SchemeNameVisibility));
            }
        }
        private static string _MemberNameVisibility;

        public static string MemberNameVisibility
        {
            get { return _MemberNameVisibility; }
            set
            {
                _MemberNameVisibility = value;
                NotifyStaticPropertyChanged(nameof(MemberNameVisibility));
            }
        }
        private static string _AllocationQtyVisibility;

        public static string AllocationQtyVisibility
        {
            get { return _AllocationQtyVisibility; }
            set
            {
                _AllocationQtyVisibility = value;
                NotifyStaticPropertyChanged(nameof(AllocationQtyVisibility));
            }
        }
        private static string _SplitIDVisibility;

        public static string SplitIDVisibility
        {
            get { return _SplitIDVisibility; }
            set
            {
                _SplitIDVisibility = value;
                NotifyStaticPropertyChanged(nameof(SplitIDVisibility));
            }
        }
        private static string _SplitQuantityVisibility;

        public static string SplitQuantityVisibility
        {
            get { return _SplitQuantityVisibility; }
            set
            {
                _SplitQuantityVisibility = value;
                NotifyStaticPropertyChanged(nameof(SplitQuantityVisibility));
            }
        }
        private static string _SplitTradedQuantityVisibility;

        public static string SplitTradedQuantityVisibility
        {
            get { return _SplitTradedQuantityVisibility; }
            set
            {
                _SplitTradedQuantityVisibility = value;
                NotifyStaticPropertyChanged(nameof(SplitTradedQuantityVisibility));
            }
        }
        private static string _AssignedQuantityVisibility;

        public static string AssignedQuantityVisibility
        {
            get { return _AssignedQuantityVisibility; }
            set
            {
                _AssignedQuantityVisibility = value;
                NotifyStaticPropertyChanged(nameof(AssignedQuantityVisibility));
            }
        }
        private static string _TraderNameVisibility;

        public static string TraderNameVisibility
        {
            get { return _TraderNameVisibility; }
            set
            {
                _TraderNameVisibility = value;
                NotifyStaticPropertyChanged(nameof(TraderNameVisibility));
            }
        }

        private bool _TraderName1Visibility;

        public bool TraderName1Visibility
        {
            get { return _TraderName1Visibility; }
            set
            {
                _TraderName1Visibility = value;
                NotifyStaticPropertyChanged(nameof(TraderName1Visibility));
            }
        }

        private bool _MemberName1Visibility;

        public bool MemberName1Visibility
        {
            get { return _MemberName1Visibility; }
            set
            {
                _MemberName1Visibility = value;
                NotifyStaticPropertyChanged(nameof(MemberName1Visibility));
            }
        }
        private bool _InstUserNameVisibility;

        public bool InstUserNameVisibility
        {
            get { return _InstUserNameVisibility; }
            set
            {
                _InstUserNameVisibility = value;
                NotifyStaticPropertyChanged(nameof(InstUserNameVisibility));
            }
        }
        private bool _DealerNameVisibility;

        public bool DealerNameVisibility
        {
            get { return _DealerNameVisibility; }
            set
            {
                _DealerNameVisibility = value;
                NotifyStaticPropertyChanged(nameof(DealerNameVisibility));
            }
        }

        private string _ParentIDFilterTxt;

        /// <summary>
        /// Filter inputs. Setting one only stores the text. Rows are refiltered when FilterDataNew
        /// next runs, through FocusLost, a FiveLakhChk change or Refresh. Empty or null text means
        /// that filter is not applied.
        /// </summary>
        public string ParentIDFilterTxt
        {
            get { return _ParentIDFilterTxt; }
            set { _ParentIDFilterTxt = value;
                NotifyPropertyChanged(nameof(ParentIDFilterTxt));
            }
        }

        private string _SplitIDFilterTxt;

        public string SplitIDFilterTxt
        {
            get { return _SplitIDFilterTxt; }
            set { _SplitIDFilterTxt = value;
                NotifyPropertyChanged(nameof(SplitIDFilterTxt));
            }
        }
        private string _TraderNameFilterTxt;

        public string TraderNameFilterTxt
        {
            get { return _TraderNameFilterTxt; }
            set { _TraderNameFilterTxt = value;
                NotifyPropertyChanged(nameof(TraderNameFilterTxt));
            }
        }
        private string _MemberNameFilterTxt;

        public string MemberNameFilterTxt
        {
            get { return _MemberNameFilterTxt; }
            set { _MemberNameFilterTxt = value;
                NotifyPropertyChanged(nameof(MemberNameFilterTxt));
            }
        }
        private string _InstUserNameFilterTxt;

        public string InstUserNameFilterTxt
        {
            get { return _InstUserNameFilterTxt; }
            set { _InstUserNameFilterTxt = value;
                NotifyPropertyChanged(nameof(InstUserNameFilterTxt));
            }
        }
        private string _DealerNameFilterTxt;

        public string DealerNameFilterTxt
        {
            get { return _DealerNameFilterTxt; }
            set { _DealerNameFilterTxt = value;
                NotifyPropertyChanged(nameof(DealerNameFilterTxt));
            }
        }
        private string _SchemeNameFilterTxt;

        public string SchemeNameFilterTxt
        {
            get { return _SchemeNameFilterTxt; }
            set { _SchemeNameFilterTxt = value;
                NotifyPropertyChanged(nameof(SchemeNameFilterTxt));
            }
        }
        private string _ScripCodeFilterTxt;

        public string ScripCodeFilterTxt
        {
            get { return _ScripCodeFilterTxt; }
            set { _ScripCodeFilterTxt = value;
                NotifyPropertyChanged(nameof(ScripCodeFilterTxt));
            }
        }

        private bool _isInstSetVisibility;

        /// <summary>
        /// Set once, at the end of the constructor, from
        /// UtilityLoginDetails.GETInstance.IsInstTerminal.
        /// </summary>
        public bool IsInstSetVisibility
        {
            get { return _isInstSetVisibility; }
            set { _isInstSetVisibility = value; NotifyPropertyChanged(nameof(IsInstSetVisibility)); }
        }


        /// <summary>
        /// Rebuilds the grid for the current mode and then reapplies the filter texts. The source
        /// data and the empty-result message depend on the terminal type.
        /// </summary>
        public void OnClickOfRefresh()
        {
            // With the institution server disconnected, the method only runs the connection check
            // and returns, and the grid keeps its current rows.
            if (!UtilityLoginDetails.GETInstance.IsInstServerConnected)
            {
                CommonFunctions.IsInstServerConnectedCheck();
                return;
            }
            AllocationReportList.Clear();
            if (!UtilityLoginDetails.GETInstance.IsInstTerminal)
            {
                // Outside an institution terminal, the shared split dictionary is emptied before
                // MemoryManager.AllocationPD is called. The grid is then refilled only by the
                // FilterDataNew call below, from whatever the dictionary holds at that point.
                SplitAllocationVM.objFullListDict.Clear();
                MemoryManager.AllocationPD();
            }
            else
            {
                UpdateDatagrid();
                // This count is taken before FilterDataNew runs. The message therefore reflects
                // the unfiltered rows, and a filter that matches nothing shows no message.
                if(AllocationReportList.Count == 0)
                {
                    MessageBox.Show("No Records are present","Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }

            // Replaces the rows again, this time applying the filter boxes. A refresh therefore
            // keeps the user's filters in effect.
            FilterDataNew();
        }


        /// <summary>
        /// Fills AllocationReportList without any filters. In parent mode the rows come from
        /// AllocationVM.objAllocationDict, and in split mode from
        /// SplitAllocationVM.objFullListDict. If neither flag is set, the list is left empty.
        /// </summary>
        public void UpdateDatagrid()
        {
            AllocationReportList.Clear();
            if (ParentID == true)
            {
                // Parent rows are built only on an institution terminal. On any other terminal,
                // parent mode leaves the grid empty.
                if(UtilityLoginDetails.GETInstance.IsInstTerminal == true)
                {
                    // Only allocations whose Submitted value is exactly "Y" are listed, ordered by
                    // scheme name. ToList takes a copy, so the loop does not enumerate the shared
                    // dictionary while adding rows.
                    foreach (var item in AllocationVM.objAllocationDict.Values.OrderBy(x=>x.SchemeName).Where(x=>x.Submitted=="Y").ToList())
                    {
                        var tmpextractED = new AllocationReportModel();
                        tmpextractED.ParentInstructionID = item.ParentInstructionID;
                        // Quantities, side and scrip come from the parent instruction memory only
                        // when it holds this ID. Otherwise the row is still added with those
                        // fields at their defaults.
                        if(MainWindowVM.GetInstance.ParentInstructionMemory.ContainsKey(item.ParentInstructionID))
                        {
                            tmpextractED.ParentQuantity = MainWindowVM.GetInstance.ParentInstructionMemory[item.ParentInstructionID].Quantity;
                            tmpextractED.ParentTradedQuantity = MainWindowVM.GetInstance.ParentInstructionMemory[item.ParentInstructionID].TradedQuantity;
                            tmpextractED.BuySell = MainWindowVM.GetInstance.ParentInstructionMemory[item.ParentInstructionID].BuyOrSell;
                            tmpextractED.ScripId = MainWindowVM.GetInstance.ParentInstructionMemory[item.ParentInstructionID].ScripID;
                        }
                       tmpextractED.AllocationQuantity = item.AbsoluteQuantity;
                        tmpextractED.SchemeName = item.SchemeName;
                        // Stored as text, the same way as the split quantity columns.
                        tmpextractED.SplitTotalAssignedQuantity = item.SchemewiseSplitAssignedQuantity.ToString();
                        AllocationReportList.Add(tmpextractED);
                    }

                }
            }
            else if (SplitID == true)
            {
                if (UtilityLoginDetails.GETInstance.IsInstTerminal == true)
                {
                    // Split rows on an institution terminal are ordered by SplitIDcol and joined
                    // with SplitInstructionMemory.
                    foreach (var item in SplitAllocationVM.objFullListDict.Values.OrderBy(x => x.SplitIDcol).ToList())
                    {
                            var tmpextractED = new AllocationReportModel();
                            tmpextractED.SplitInstructionID = item.SplitInstructionID;
                            // A zero SplitInstructionID falls back to SplitIDcol converted to an
                            // integer. For example, an entry with SplitInstructionID 0 and
                            // SplitIDcol "1042" gets the row ID 1042, and that ID is used for
                            // every lookup below. Text that cannot be converted throws here.
                            if (item.SplitInstructionID == 0)
                                tmpextractED.SplitInstructionID = Convert.ToInt32(item.SplitIDcol);
                            // With the ID absent from SplitInstructionMemory, the row still
                            // appears, carrying only the ID, the assigned quantity and the scheme
                            // name.
                            if(MainWindowVM.GetInstance.SplitInstructionMemory.ContainsKey(tmpextractED.SplitInstructionID))
                            {
                                tmpextractED.SplitQuantity = MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].SplitQuantity.ToString();
                                tmpextractED.SplitTradedQuantity = MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].SplitTradedQuantity.ToString();
                                tmpextractED.BuySell = MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].BuyOrSell;
                                tmpextractED.ScripId = MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].ScripID;
                                tmpextractED.MemberName = MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].MemberName;
                                tmpextractED.TraderName = MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].TraderName;
                            }

                            tmpextractED.AssignedQuantity = item.Assignedqty;
                            tmpextractED.SchemeName = item.SchemeName;
                            AllocationReportList.Add(tmpextractED);
                    }
                }
                else if (SplitID == true)
                {
                    if (UtilityLoginDetails.GETInstance.IsInstTerminal == false)
                    {
                        foreach (var item in SplitAllocationVM.objFullListDict.Values.OrderBy(x => x.SplitIDcol).ToList())
                        {
                                var tmpextractED = new AllocationReportModel();
                                tmpextractED.SplitInstructionID = item.SplitInstructionID;
                                if (item.SplitInstructionID == 0)
                                    tmpextractED.SplitInstructionID = Convert.ToInt32(item.SplitIDcol);
                                // A non-empty InstructionMemory is searched first and
                                // AcknowledgeInstructionMemory second. Those two memories supply
                                // the institution short name and dealer columns instead of the
                                // broker and trader columns.
                                if (MainWindowVM.GetInstance.InstructionMemory != null && MainWindowVM.GetInstance.InstructionMemory.Count > 0)
                                {

                                    if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(Convert.ToInt32(tmpextractED.SplitInstructionID)))
                                    {
                                        tmpextractED.SplitQuantity = MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].Quantity.ToString();
                                        tmpextractED.SplitTradedQuantity = MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].TradedQuantity.ToString();
                                        tmpextractED.BuySell = MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].BuyOrSell;
                                        tmpextractED.ScripId = MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].ScripID;
                                        tmpextractED.InstUserName = MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].InstShortName.ToString();
                                        tmpextractED.DealerName = MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].MemberName.ToString();
                                    }
                                    else if(MainWindowVM.GetInstance.AcknowledgeInstructionMemory!=null)
                                    {
                                        if (MainWindowVM.GetInstance.AcknowledgeInstructionMemory.ContainsKey(Convert.ToInt32(tmpextractED.SplitInstructionID)))
                                        {
                                            tmpextractED.SplitQuantity = MainWindowVM.GetInstance.AcknowledgeInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].Quantity.ToString();
                                            tmpextractED.SplitTradedQuantity = MainWindowVM.GetInstance.AcknowledgeInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].TradedQuantity.ToString();
                                            tmpextractED.BuySell = MainWindowVM.GetInstance.AcknowledgeInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].BuyOrSell;
                                            tmpextractED.ScripId = MainWindowVM.GetInstance.AcknowledgeInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].ScripID;
                                            tmpextractED.InstUserName = MainWindowVM.GetInstance.AcknowledgeInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].InstShortName.ToString();
                                            tmpextractED.DealerName = MainWindowVM.GetInstance.AcknowledgeInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].MemberName.ToString();
                                        }
                                    }

                                    // While InstructionMemory has entries, every split entry
                                    // produces a row, even when neither memory knows its ID.
                                    tmpextractED.AssignedQuantity = item.Assignedqty;
                                    tmpextractED.SchemeName = item.SchemeName;
                                    AllocationReportList.Add(tmpextractED);
                                }
                                else
                                {
                                    // With InstructionMemory null or empty, rows are added only
                                    // when AcknowledgeInstructionMemory exists. If that memory is
                                    // also null, the grid stays empty.
                                    if (MainWindowVM.GetInstance.AcknowledgeInstructionMemory != null)
                                    {
                                        if (MainWindowVM.GetInstance.AcknowledgeInstructionMemory.ContainsKey(Convert.ToInt32(tmpextractED.SplitInstructionID)))
                                        {
                                            tmpextractED.SplitQuantity = MainWindowVM.GetInstance.AcknowledgeInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].Quantity.ToString();
                                            tmpextractED.SplitTradedQuantity = MainWindowVM.GetInstance.AcknowledgeInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].TradedQuantity.ToString();
                                            tmpextractED.BuySell = MainWindowVM.GetInstance.AcknowledgeInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].BuyOrSell;
                                            tmpextractED.ScripId = MainWindowVM.GetInstance.AcknowledgeInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].ScripID;
                                            tmpextractED.InstUserName = MainWindowVM.GetInstance.AcknowledgeInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].InstShortName.ToString();
                                            tmpextractED.DealerName = MainWindowVM.GetInstance.AcknowledgeInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].MemberName.ToString();
                                        }

                                        tmpextractED.AssignedQuantity = item.Assignedqty;
                                        tmpextractED.SchemeName = item.SchemeName;
                                        AllocationReportList.Add(tmpextractED);
                                    }
                                }
                        }
                    }
                }
            }
        }
        #region Excel Export Option
        /// <summary>
        /// Writes the current rows, filtered or not, to a CSV file the user picks. The column
        /// layout follows the active mode and, in split mode, the terminal type.
        /// </summary>
        private void ExportToExcelAllocationReport1()
        {
            if (AllocationReportList.Count > 0)
            {
                StreamWriter writetext = null;
                SaveFileDialog saveFiledialognew = new SaveFileDialog();
                // Combining the current directory with "User/" and taking the directory name of
                // that full path yields the User folder itself. For example, with the current
                // directory C:\App the dialog opens in C:\App\User, which is created first if
                // missing.
                saveFiledialognew.InitialDirectory = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, @"User/"))));
                if (!Directory.Exists(saveFiledialognew.InitialDirectory))
                    Directory.CreateDirectory(saveFiledialognew.InitialDirectory);

                saveFiledialognew.DefaultExt = ".csv";
                saveFiledialognew.Filter = ("CSV Files (.csv)|*.csv");

                // ShowDialog returns a nullable bool. Only an explicit true, meaning Save was
                // pressed, writes anything, and Cancel returns silently.
                bool? result = saveFiledialognew.ShowDialog();

                if (result == true)
                {
                    try
                    {
                        if (ParentID == true)
                        {
                            // The false argument overwrites any existing file. Encoding.UTF8 makes
                            // StreamWriter start the file with a UTF-8 byte order mark.
                            writetext = new StreamWriter(saveFiledialognew.FileName, false, Encoding.UTF8);
                            writetext.Write("Parent ID" + ", " + "Parent Qty" + ", " + "Parent Traded Qty" + ", " + "Scheme Name" + ", " + "Scrip ID" + ", " + "Allocation Quantity" + ", " + "B/S" + ", " + "Split Total Assigned Qty");
                            writetext.Write(writetext.NewLine);
                            foreach (var iterm in AllocationReportList)
                            {
                                // Values are written in header order and separated by commas. Each
                                // row is finished with the writer's NewLine.
                                writetext.Write(iterm.ParentInstructionID + "," + iterm.ParentQuantity + "," + iterm.ParentTradedQuantity + "," + iterm.SchemeName + "," + iterm.ScripId + "," + iterm.AllocationQuantity + "," + iterm.BuySell + "," + iterm.SplitTotalAssignedQuantity);
                                writetext.Write(writetext.NewLine);
                            }
                        }

                        else if (SplitID == true)
                        {
                            // An institution terminal gets the broker and trader columns, which
                            // are filled from MemberName and TraderName in the split instruction
                            // memory.
                            if (UtilityLoginDetails.GETInstance.IsInstTerminal == true)
                            {
                                writetext = new StreamWriter(saveFiledialognew.FileName, false, Encoding.UTF8);

                                writetext.Write("Scheme Name" + ", " + "Scrip ID" + ", " + "Split Inst ID" + ", " + "Split Qty" + ", " + "Split Traded Qty" + ", " + "Assigned Qty" + ", " + "Broker Name" + ", " + "Trader Name" + ", " + "B/S");
                                writetext.Write(writetext.NewLine);
                                foreach (var iterm in AllocationReportList)
                                {
                                    writetext.Write(iterm.SchemeName + "," + iterm.ScripId + "," + iterm.SplitInstructionID + "," + iterm.SplitQuantity + "," + iterm.SplitTradedQuantity + "," + iterm.AssignedQuantity + "," + iterm.MemberName + "," + iterm.TraderName + "," + iterm.BuySell);
                                    writetext.Write(writetext.NewLine);
                                }

                            }
                            else
                            {
                                // Other terminals get the institution short name and dealer
                                // columns instead. The side column moves ahead of those two name
                                // columns in this layout.
                                writetext = new StreamWriter(saveFiledialognew.FileName, false, Encoding.UTF8);

                                writetext.Write("Scheme Name" + ", " + "Scrip ID" + ", " + "Split Inst ID" + ", " + "Split Qty" + ", " + "Split Traded Qty" + ", " + "Assigned Qty" + ", " + "B/S" + ", " + "Inst Short Name" + ", " + "Dealer Name" );
                                writetext.Write(writetext.NewLine);
                                foreach (var iterm in AllocationReportList)
                                {
                                    writetext.Write(iterm.SchemeName + "," + iterm.ScripId + "," + iterm.SplitInstructionID + "," + iterm.SplitQuantity + "," + iterm.SplitTradedQuantity + "," + iterm.AssignedQuantity +"," + iterm.BuySell + "," + iterm.InstUserName + "," + iterm.DealerName);
                                    writetext.Write(writetext.NewLine);
                                }
                            }

                        }

                        // Shown after the try block finishes writing, before the finally block
                        // flushes and closes the file.
                        MessageBox.Show("Allocation Report Saved in file :" + saveFiledialognew.FileName.ToString(), "Information",MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }

                    catch (IOException ex)
                    {
                        // Only IOException is handled here, for example a file held open by
                        // another program. Any other exception passes out of the method once the
                        // finally block has run.
                        ExceptionUtility.LogError(ex);
                        MessageBox.Show("The File is already open in an application. please close it and try again", " Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    finally
                    {
                        // The writer exists only if a layout branch opened it. Flush and Close
                        // push the buffered text to disk and release the file, even after an
                        // IOException.
                        if (writetext != null)

                        {
                            writetext.Flush();
                            writetext.Close();
                        }
                    }
                }
            }
            else
            {
                // With no rows, no dialog opens and nothing is written.
                MessageBox.Show("No Records to Save","Information",MessageBoxButton.OK,MessageBoxImage.Asterisk);
            }

        }
        #endregion

        /// <summary>
        /// The window is hidden, not closed, so the same window object and its static reference can
        /// be shown again later.
        /// </summary>
        private void CloseWindowOnEsc()
        {
            objallocationreport = Application.Current.Windows.OfType<AllocationReport>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(objallocationreport);
            // Re-enables the owner and gives it focus before the report window is hidden.
            if (objallocationreport.Owner != null)
            {
                objallocationreport.Owner.IsEnabled = true;
                objallocationreport.Owner.Focus();
                objallocationreport.Owner.Activate();
            }
            // The window's Name is the key removed from the common window registry. The
            // null-conditional operators skip these two calls when no window was found.
            CommonFunctions.RemoveFromWindowsDict(objallocationreport?.Name);
            objallocationreport?.Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        /// <summary>
        /// Shows or hides the parent/split selector columns and the group box. All three are set to
        /// "Visible" on an institution terminal and "Collapsed" otherwise.
        /// </summary>
        public void VisibilitySet()
        {
            if (UtilityLoginDetails.GETInstance.IsInstTerminal == true)
            {
                ParentIDVisibility = "Visible";
                SplitIDVisibility = "Visible";
                Groupboxvisibility = "Visible";
            }
            else
            {
                ParentIDVisibility = "Collapsed";
                SplitIDVisibility = "Collapsed";
                Groupboxvisibility = "Collapsed";
            }
        }

        /// <summary>
        /// Parses as Int32, so digit strings beyond the int range fail. For example, "3000000000"
        /// returns false, and the scrip filter then compares that text as typed.
        /// </summary>
        private bool CheckIfNumber(string strtoCheck)
        {
            int dummyInt = 0;
            return Int32.TryParse(strtoCheck, out dummyInt);
        }

        //Filter data Initializing
        private bool _FiveLakhChk = UtilityOrderDetails.GETInstance.Default5LChecked_PendingWindow;
        /// <summary>
        /// Starts from the shared Default5LChecked_PendingWindow setting and writes a changed value
        /// back to it. Any assignment, even an unchanged one, reruns the filters through
        /// onChangeOfFiveLakhChk.
        /// </summary>
        public bool FiveLakhChk { get { return _FiveLakhChk; } set { _FiveLakhChk = value; NotifyPropertyChanged(nameof(FiveLakhChk)); if (UtilityOrderDetails.GETInstance.Default5LChecked_PendingWindow != FiveLakhChk) UtilityOrderDetails.GETInstance.Default5LChecked_PendingWindow = FiveLakhChk; onChangeOfFiveLakhChk(); } }

        /// <summary>
        /// Prepares the shared dictionaries, hides role-specific columns, picks the starting mode
        /// for the terminal type and builds the first set of rows.
        /// </summary>
        public AllocationReportVM()
        {
            // UpdateDatagrid and FilterDataNew enumerate both dictionaries' Values, so a null
            // dictionary is replaced with an empty one first.
            if (AllocationVM.objAllocationDict == null)
                AllocationVM.objAllocationDict = new Dictionary<string, ParentInstructionModel>();
            if (SplitAllocationVM.objFullListDict == null)
                SplitAllocationVM.objFullListDict = new Dictionary<string, MainInstructionModel>();

            // Columns are matched by header text, so renaming a header in the view stops it from
            // being hidden. An institution terminal drops the institution short name and dealer
            // columns.
            if (UtilityLoginDetails.GETInstance.IsInstTerminal == true && UtilityLoginDetails.GETInstance.IsLoggedIN == true && mWindow != null)
            {
                foreach (DataGridColumn column in mWindow.DataGridSInstruction.Columns)
                {
                    if (column.Header.ToString() == "Inst Short Name")
                    {
                        column.Visibility = Visibility.Collapsed;
                    }
                    else if (column.Header.ToString() == "Dealer Name")
                    {
                        column.Visibility = Visibility.Collapsed;
                    }
                }
            }
            else if (UtilityLoginDetails.GETInstance.IsInstTerminal == false && UtilityLoginDetails.GETInstance.IsLoggedIN == true && mWindow != null && UtilityLoginDetails.GETInstance.Role?.ToLower() == Enumerations.Role.Trader.ToString().ToLower())
            {
                // A logged-in non-institution user whose role matches Trader, ignoring case, loses
                // the broker and trader columns. A null role compares unequal, so no columns are
                // hidden.
                foreach (DataGridColumn column in mWindow.DataGridSInstruction.Columns)
                {
                    if (column.Header.ToString() == "Broker Name")
                    {
                        column.Visibility = Visibility.Collapsed;
                    }
                    else if (column.Header.ToString() == "Trader Name")
                    {
                        column.Visibility = Visibility.Collapsed;
                    }
                }
            }

            // Taken again here because mWindow is only a private snapshot. The static reference is
            // what SelectedAllocationReport and CloseWindowOnEsc rely on.
            objallocationreport = Application.Current.Windows.OfType<AllocationReport>().FirstOrDefault();


            // Must come before the mode flags are set, since setting either flag to true calls
            // UpdateDatagrid, which clears this list.
            AllocationReportList = new ObservableCollection<AllocationReportModel>();
            if (objallocationreport != null)
            {
                // The third control passed differs by terminal type: the parent ID button on an
                // institution terminal, and textBox_Copy otherwise.
                if (UtilityLoginDetails.GETInstance.IsInstTerminal)
                {
                    CommonFunctions.SubscribeDatagridKeyEvents(objallocationreport.DataGridSInstruction, objallocationreport.Refreshbutton, objallocationreport.ParentIDbutton);
                }
                else
                {
                    CommonFunctions.SubscribeDatagridKeyEvents(objallocationreport.DataGridSInstruction, objallocationreport.Refreshbutton, objallocationreport.textBox_Copy);
                }
            }
            // An institution terminal opens in parent mode and any other terminal opens in split
            // mode. Each true assignment already rebuilds the grid through its setter.
            if (UtilityLoginDetails.GETInstance.IsInstTerminal == true)
            {
                ParentID = true;
                SplitID = false;
            }
            else
            {
                ParentID = false;
                SplitID = true;
            }
            VisibilitySet();
            // Rebuilds once more after the visibility strings are set. The count check below uses
            // the rows from this call.
            UpdateDatagrid();
            // Because the constructor runs on the first GetInstance access, this message can
            // appear as soon as the view model is first requested.
            if (AllocationReportList.Count == 0)
            {
                MessageBox.Show("No Records are present","Information",MessageBoxButton.OK,MessageBoxImage.Asterisk);
            }

            // Exposes the terminal type so that institution-only controls can be bound to it.
            IsInstSetVisibility = UtilityLoginDetails.GETInstance.IsInstTerminal;

        }


        /// <summary>
        /// Filter values recorded by FilterDataNew after each split-mode pass. After a parent-mode
        /// pass they keep their earlier values.
        /// </summary>
        public string PrevPndFltScrip = string.Empty;
        public string PrevPndFlttraderName = string.Empty;
        public string PrevPndFltmemberName = string.Empty;
        public string PrevPndFltschemeName = string.Empty;
        public string PrevPndFltinstuserName = string.Empty;
        public string PrevPndFltdealerName = string.Empty;
        public int PrevPndFltsplitId = 0;
        public int PrevPndFltparentId = 0;

        /// <summary>
        /// Only reruns the filters. The new checkbox value takes effect through the scrip-code
        /// padding in FilterDataNew.
        /// </summary>
        private void onChangeOfFiveLakhChk()
        {
            FilterData();
        }


        /// <summary>
        /// Returns FilterDataNew's result: true when a mode branch rebuilt the list, and false
        /// otherwise. Anything that escapes is logged.
        /// </summary>
        private bool FilterData()
        {
            bool flag = false;
            try
            {
                flag = FilterDataNew();
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            return flag;
        }
        #region New Filtering
        /// <summary>
        /// Rebuilds the rows from the source dictionaries each time and then keeps only those that
        /// match the filter texts. Clearing a filter box therefore brings back every row on the
        /// next pass, not just the rows currently shown.
        /// </summary>
        private bool FilterDataNew()
        {
            bool flag = false;
            try
            {
                // These locals shadow the ParentID and SplitID properties. They hold the numeric
                // filter IDs, which is why the mode checks below use this.ParentID and
                // this.SplitID.
                string Scrip = string.Empty; int SplitID = 0; int ParentID = 0; string TraderName = string.Empty; string MemberName = string.Empty;
                string SchemeName = string.Empty; string InstUserName = string.Empty; string DealerName = string.Empty;

                long tmpScrip = 0;
                bool isDigit = false;

                if (!string.IsNullOrEmpty(ScripCodeFilterTxt))
                {
                    // The scrip filter is trimmed and upper-cased. Numeric text is then mapped to
                    // a scrip ID where possible.
                    Scrip = ScripCodeFilterTxt.Trim().ToUpper();
                    isDigit = CheckIfNumber(Scrip);

                    if (isDigit)
                    {
                        tmpScrip = Convert.ToInt64(Scrip);
                        if (FiveLakhChk)
                        {
                            // When FiveLakhChk is on, codes below 100000 are lifted into the
                            // 500000 range. For example, "532" becomes 500532 and "12345" becomes
                            // 512345, while "532540" is left unchanged.
                            if (tmpScrip < 100000)
                                tmpScrip = tmpScrip + 500000;
                        }
                        // A code found in the scrip master is replaced by its ScripId. An unknown
                        // code stays as the digits typed, so it matches only a ScripId equal to
                        // that text.
                        if (MasterSharedMemory.objScripMasterDictAll.ContainsKey(tmpScrip))
                            Scrip = MasterSharedMemory.objScripMasterDictAll[tmpScrip].ScripId;
                    }
                }
                if (!string.IsNullOrEmpty(ParentIDFilterTxt))
                    ParentID = Convert.ToInt32(ParentIDFilterTxt);
                if (!string.IsNullOrEmpty(SplitIDFilterTxt))
                    SplitID = Convert.ToInt32(SplitIDFilterTxt.ToString());
                if (!string.IsNullOrEmpty(TraderNameFilterTxt))
                    TraderName = TraderNameFilterTxt.Trim().ToUpper();
                if (!string.IsNullOrEmpty(MemberNameFilterTxt))
                    MemberName = MemberNameFilterTxt.Trim().ToUpper();
                if (!string.IsNullOrEmpty(SchemeNameFilterTxt))
                    SchemeName = SchemeNameFilterTxt.Trim().ToUpper();
                if (!string.IsNullOrEmpty(InstUserNameFilterTxt))
                    InstUserName = InstUserNameFilterTxt.Trim().ToUpper();
                if (!string.IsNullOrEmpty(DealerNameFilterTxt))
                    DealerName = DealerNameFilterTxt.Trim().ToUpper();

                // In parent mode only the scrip, parent ID and scheme filters apply, and the
                // trader, member, institution and dealer boxes are ignored. Unlike UpdateDatagrid,
                // this branch does not check the terminal type.
                if (this.ParentID == true)
                {
                    ObservableCollection<AllocationReportModel> tmpvarParentFiltering = new ObservableCollection<AllocationReportModel>();
                    foreach (var item in AllocationVM.objAllocationDict.Values.OrderBy(x => x.SchemeName).Where(x => x.Submitted == "Y").ToList())
                    {
                        var tmpextractED = new AllocationReportModel();
                        tmpextractED.ParentInstructionID = item.ParentInstructionID;
                        // Parent fields are filled only when the parent instruction is in memory,
                        // as in UpdateDatagrid. Otherwise the row still appears with those fields
                        // at their defaults.
                        if (MainWindowVM.GetInstance.ParentInstructionMemory.ContainsKey(item.ParentInstructionID))
                        {
                            tmpextractED.ParentQuantity = MainWindowVM.GetInstance.ParentInstructionMemory[item.ParentInstructionID].Quantity;
                            tmpextractED.ParentTradedQuantity = MainWindowVM.GetInstance.ParentInstructionMemory[item.ParentInstructionID].TradedQuantity;
                        }
                        tmpextractED.AllocationQuantity = item.AbsoluteQuantity;
                        tmpextractED.SchemeName = item.SchemeName;
                        if (MainWindowVM.GetInstance.ParentInstructionMemory.ContainsKey(item.ParentInstructionID))
                        {
                            tmpextractED.BuySell = MainWindowVM.GetInstance.ParentInstructionMemory[item.ParentInstructionID].BuyOrSell;
                            tmpextractED.ScripId = MainWindowVM.GetInstance.ParentInstructionMemory[item.ParentInstructionID].ScripID;
                        }
                        tmpextractED.SplitTotalAssignedQuantity = item.SchemewiseSplitAssignedQuantity.ToString();
                        tmpvarParentFiltering.Add(tmpextractED);
                    }
                    // Each filter is an exact match after trimming and upper-casing, not a
                    // substring match. For example, a scheme filter of " abc fund " matches the
                    // scheme "Abc Fund" but not "Abc Fund II". A zero ID or empty text lets every
                    // row through.
                    var filtered_cols = tmpvarParentFiltering.OrderBy(x => x.SchemeName)
                        .Where(x =>
                            (Scrip != string.Empty ? x.ScripId?.Trim().ToUpper() == Scrip : true) &&
                              (ParentID != 0 ? x.ParentInstructionID == ParentID : true) &&
                             (SchemeName != string.Empty ? x.SchemeName.Trim().ToUpper() == SchemeName : true)
                         ).ToList();

                    // The list is cleared and refilled item by item, so bindings keep the same
                    // collection object.
                    AllocationReportList.Clear();
                    if (filtered_cols != null && filtered_cols.Any())
                    {
                        foreach (var item in filtered_cols)
                        {
                            AllocationReportList.Add(item);
                        }
                    }

                    flag = true;
                }
                else if (this.SplitID == true)
                {
                    // On an institution terminal, split rows take their quantities, side, scrip,
                    // broker and trader from SplitInstructionMemory. The filters use the trader
                    // and member boxes.
                    if (UtilityLoginDetails.GETInstance.IsInstTerminal == true)
                    {
                        ObservableCollection<AllocationReportModel> tmpvarSplitFiltering = new ObservableCollection<AllocationReportModel>();
                        foreach (var item in SplitAllocationVM.objFullListDict.Values.OrderBy(x => x.SplitIDcol).ToList())
                        {
                            var tmpextractED = new AllocationReportModel();
                            tmpextractED.SplitInstructionID = item.SplitInstructionID;
                            if (item.SplitInstructionID == 0)
                                tmpextractED.SplitInstructionID = Convert.ToInt32(item.SplitIDcol);
                            tmpextractED.SplitQuantity = MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].SplitQuantity.ToString();
                            tmpextractED.SplitTradedQuantity = MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].SplitTradedQuantity.ToString();
                            tmpextractED.AssignedQuantity = item.Assignedqty;
                            tmpextractED.BuySell = MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].BuyOrSell;
                            tmpextractED.ScripId = MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].ScripID;
                            tmpextractED.MemberName = MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].MemberName;
                            tmpextractED.TraderName = MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].TraderName;
                            tmpextractED.SchemeName = item.SchemeName;
                            tmpvarSplitFiltering.Add(tmpextractED);
                        }
                        // Filters are exact matches on scrip, split ID, trader, scheme and member.
                        // The split ID comparison converts SplitIDFilterTxt again, which gives the
                        // same value as the local SplitID.
                        var filtered_cols = tmpvarSplitFiltering
                       .Where(x =>
                           (Scrip != string.Empty ? x.ScripId.Trim().ToUpper() == Scrip : true) &&
                             (SplitID != 0 ? x.SplitInstructionID == Convert.ToInt32(SplitIDFilterTxt) : true) &&
                                  (TraderName != string.Empty ? x.TraderName.Trim().ToUpper() == TraderName : true) &&
                                     (SchemeName != string.Empty ? x.SchemeName.Trim().ToUpper() == SchemeName : true) &&
                                        (MemberName != string.Empty ? x.MemberName.Trim().ToUpper() == MemberName : true)
                        ).ToList();

                        AllocationReportList.Clear();
                        if (filtered_cols != null && filtered_cols.Any())
                        {
                            foreach (var item in filtered_cols)
                            {
                                AllocationReportList.Add(item);
                            }
                        }

                        flag = true;
                    }
                    else
                    {
                        // On other terminals the institution short name and dealer columns come
                        // from InstructionMemory or AcknowledgeInstructionMemory, following the
                        // same fallback as UpdateDatagrid.
                        ObservableCollection<AllocationReportModel> tmpvarSplitFiltering = new ObservableCollection<AllocationReportModel>();
                        foreach (var item in SplitAllocationVM.objFullListDict.Values.OrderBy(x => x.SplitIDcol).ToList())
                        {
                            var tmpextractED = new AllocationReportModel();
                            tmpextractED.SplitInstructionID = item.SplitInstructionID;
                            if (item.SplitInstructionID == 0)
                                tmpextractED.SplitInstructionID = Convert.ToInt32(item.SplitIDcol);
                            // When InstructionMemory is null or empty, rows fall back to
                            // AcknowledgeInstructionMemory, as in UpdateDatagrid.
                            if (MainWindowVM.GetInstance.InstructionMemory!=null && MainWindowVM.GetInstance.InstructionMemory.Count>0)
                            {

                                if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(Convert.ToInt32(tmpextractED.SplitInstructionID)))
                                {
                                    tmpextractED.SplitQuantity = MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].Quantity.ToString();
                                    tmpextractED.SplitTradedQuantity = MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].TradedQuantity.ToString();
                                    // In this branch AssignedQuantity is set only when
                                    // InstructionMemory holds the ID. A row without that ID keeps
                                    // the model's default assigned quantity.
                                    tmpextractED.AssignedQuantity = item.Assignedqty;
                                    tmpextractED.BuySell = MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].BuyOrSell;
                                    tmpextractED.ScripId = MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].ScripID;
                                    tmpextractED.InstUserName = MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].InstShortName.ToString();
                                    tmpextractED.DealerName = MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].MemberName.ToString();
                                }
                                tmpextractED.SchemeName = item.SchemeName;
                                tmpvarSplitFiltering.Add(tmpextractED);
                            }
                            else if (MainWindowVM.GetInstance.AcknowledgeInstructionMemory != null)
                            {
                                if (MainWindowVM.GetInstance.AcknowledgeInstructionMemory.ContainsKey(Convert.ToInt32(tmpextractED.SplitInstructionID)))
                                {
                                    tmpextractED.SplitQuantity = MainWindowVM.GetInstance.AcknowledgeInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].Quantity.ToString();
                                    tmpextractED.SplitTradedQuantity = MainWindowVM.GetInstance.AcknowledgeInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].TradedQuantity.ToString();
                                    tmpextractED.BuySell = MainWindowVM.GetInstance.AcknowledgeInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].BuyOrSell;
                                    tmpextractED.ScripId = MainWindowVM.GetInstance.AcknowledgeInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].ScripID;
                                    tmpextractED.InstUserName = MainWindowVM.GetInstance.AcknowledgeInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].InstShortName.ToString();
                                    tmpextractED.DealerName = MainWindowVM.GetInstance.AcknowledgeInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].MemberName.ToString();
                                }
                                tmpextractED.AssignedQuantity = item.Assignedqty;
                                tmpextractED.SchemeName = item.SchemeName;
                                tmpvarSplitFiltering.Add(tmpextractED);
                            }
                        }
                        // Filters are exact matches on scrip, split ID, scheme, institution short
                        // name and dealer name. The trader and member boxes do not apply on these
                        // terminals.
                        var filtered_cols = tmpvarSplitFiltering
                       .Where(x =>
                           (Scrip != string.Empty ? x.ScripId.Trim().ToUpper() == Scrip : true) &&
                             (SplitID != 0 ? x.SplitInstructionID == SplitID : true) &&
                                (SchemeName != string.Empty ? x.SchemeName.Trim().ToUpper() == SchemeName : true) &&
                                        (InstUserName != string.Empty ? x.InstUserName.Trim().ToUpper() == InstUserName : true) &&
                                            (DealerName != string.Empty ? x.DealerName.Trim().ToUpper() == DealerName : true)
                        ).ToList();

                        AllocationReportList.Clear();
                        if (filtered_cols != null && filtered_cols.Any())
                        {
                            foreach (var item in filtered_cols)
                            {
                                AllocationReportList.Add(item);
                            }
                        }

                        flag = true;
                    }
                    // Records the values this pass used, including the shadowing ParentID local,
                    // which is 0 whenever the parent ID box was empty.
                    PrevPndFltScrip = Scrip;
                    PrevPndFltparentId = ParentID;
                    PrevPndFltsplitId = SplitID;
                    PrevPndFlttraderName = TraderName;
                    PrevPndFltmemberName = MemberName;
                    PrevPndFltschemeName = SchemeName;
                    PrevPndFltinstuserName = InstUserName;
                    PrevPndFltdealerName = DealerName;
                }

            }
            catch (Exception ex)
            {
                // Any failure, whether in parsing the filter text or in building a row, is logged
                // here. The method then returns false, and rows added before the failure stay in
                // the list.
                ExceptionUtility.LogError(ex);
            }
            return flag;
        }
        /// <summary>
        /// Builds one split row from InstructionMemory. Unlike the grid builders, it takes the
        /// institution and dealer names from InstMember and InstDealer. With InstructionMemory null
        /// or empty, only the split ID is set and the scheme name is left empty.
        /// </summary>
        private AllocationReportModel CreateModelSplitInstruction(MainInstructionModel ord)
        {
            var tmpextractED = new AllocationReportModel();
            tmpextractED.SplitInstructionID = ord.SplitInstructionID;
            if (ord.SplitInstructionID == 0)
                tmpextractED.SplitInstructionID = Convert.ToInt32(ord.SplitIDcol);
            if (MainWindowVM.GetInstance.InstructionMemory!=null && MainWindowVM.GetInstance.InstructionMemory.Count>0)
            {

                if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(Convert.ToInt32(tmpextractED.SplitInstructionID)))
                {
                    tmpextractED.SplitQuantity = MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].Quantity.ToString();
                    tmpextractED.SplitTradedQuantity = MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].TradedQuantity.ToString();
                    // Assigned quantity is copied only when InstructionMemory holds the ID,
                    // matching the non-institution branch of FilterDataNew.
                    tmpextractED.AssignedQuantity = ord.Assignedqty;
                    tmpextractED.BuySell = MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].BuyOrSell;
                    tmpextractED.ScripId = MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].ScripID;
                    tmpextractED.MemberName = MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].MemberName;
                    tmpextractED.TraderName = MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].TraderName;
                    tmpextractED.InstUserName = MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].InstMember.ToString();
                    tmpextractED.DealerName = MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].InstDealer.ToString();
                }
                tmpextractED.SchemeName = ord.SchemeName;
            }
            return tmpextractED;
        }

        /// <summary>
        /// Builds one parent row and reads ParentInstructionMemory through its indexer, with no
        /// ContainsKey check, so the ID has to be present there. SplitTotalAssignedQuantity is not
        /// set on this row.
        /// </summary>
        private static AllocationReportModel CreateModelParent(ParentInstructionModel item)
        {
            var tmpextractED = new AllocationReportModel();
            tmpextractED.ParentInstructionID = item.ParentInstructionID;
            tmpextractED.ParentQuantity = MainWindowVM.GetInstance.ParentInstructionMemory[item.ParentInstructionID].Quantity;
            tmpextractED.ParentTradedQuantity = MainWindowVM.GetInstance.ParentInstructionMemory[item.ParentInstructionID].TradedQuantity;
            tmpextractED.AllocationQuantity = item.AbsoluteQuantity;
            tmpextractED.SchemeName = item.SchemeName;
            tmpextractED.BuySell = MainWindowVM.GetInstance.ParentInstructionMemory[item.ParentInstructionID].BuyOrSell;
            tmpextractED.ScripId = MainWindowVM.GetInstance.ParentInstructionMemory[item.ParentInstructionID].ScripID;
            return tmpextractED;
        }

        /// <summary>
        /// Builds one split row from two memories at once. Quantities, side, scrip, member and
        /// trader come from SplitInstructionMemory, and the institution member and dealer come from
        /// InstructionMemory. The same ID, after the SplitIDcol fallback, has to be present in
        /// both.
        /// </summary>
        private static AllocationReportModel CreateModelSplit(MainInstructionModel item)
        {
            var tmpextractED = new AllocationReportModel();
            tmpextractED.SplitInstructionID = item.SplitInstructionID;
            if (item.SplitInstructionID == 0)
                tmpextractED.SplitInstructionID = Convert.ToInt32(item.SplitIDcol);
            tmpextractED.SplitQuantity = MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].SplitQuantity.ToString();
            tmpextractED.SplitTradedQuantity = MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].SplitTradedQuantity.ToString();
            tmpextractED.AssignedQuantity = item.Assignedqty;
            tmpextractED.BuySell = MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].BuyOrSell;
            tmpextractED.ScripId = MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].ScripID;
            tmpextractED.MemberName = MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].MemberName;
            tmpextractED.TraderName = MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].TraderName;
            tmpextractED.SchemeName = item.SchemeName;
            tmpextractED.InstUserName = MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].InstMember.ToString();
            tmpextractED.DealerName = MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(tmpextractED.SplitInstructionID)].InstDealer.ToString();
            return tmpextractED;
        }
        #endregion
    }
}
