/*
 * Holds an Int16 record count and an untyped InstructionTradeList on top of
 * EInstitutionInstructionBaseReply. The list is null until set, readers must cast its items, and
 * the count is stored separately from it.
 */
using System;
using System.Collections.Generic;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstituteInstructionTradeMISUMS : EInstitutionInstructionBaseReply
    {
        private Int16 _noOfRecords;
        private Int16 _filler;
        private List<Object> _instructionTradeList;

        public short NoOfRecords { get => _noOfRecords; set => _noOfRecords = value; }
        public short Filler { get => _filler; set => _filler = value; }
        public List<object> InstructionTradeList { get => _instructionTradeList; set => _instructionTradeList = value; }
    }
}
