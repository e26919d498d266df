/*
 * Holds six on/off flags for instruction features (file upload, fully executed, split, recall,
 * allocation and parent instruction) in one bindable object. It derives from BaseViewModel, but
 * every setter here only stores the value and raises no change notification. A bound view
 * therefore picks up a new flag only when it reads the property again. All flags start false until
 * a caller sets them.
 */
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model.Institution
{
    public class AccessRights : BaseViewModel
    {
        private bool _IsFileUpload;
        private bool _IsFullyExecuted;
        private bool _IsSplitInstruction;
        private bool _IsInstructionRecall;
        private bool _IsAllocation;
        private bool _IsParentInstruction;
        public bool IsFileUpload
        {
            get { return _IsFileUpload; }
            set
            {
                _IsFileUpload = value;
            }
        }
        public bool IsFullyExecuted
        {
            get { return _IsFullyExecuted; }
            set
            {
                _IsFullyExecuted = value;
            }
        }

        public bool IsSplitInstruction
        {
            get { return _IsSplitInstruction; }
            set
            {
                _IsSplitInstruction = value;
            }
        }

        public bool IsInstructionRecall
        {
            get { return _IsInstructionRecall; }
            set
            {
                _IsInstructionRecall = value;
            }
        }
        public bool IsAllocation
        {
            get { return _IsAllocation; }
            set
            {
                _IsAllocation = value;
            }
        }
        public bool IsParentInstruction
        {
            get { return _IsParentInstruction; }
            set
            {
                _IsParentInstruction = value;
            }
        }
    }
}
