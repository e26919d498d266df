/*
 * Checks the institution helpers that work on MainWindowVM's shared memories. BLOCK and RELEASE
 * split actions move a parent instruction's pending quantity, and split ids are paired with their
 * parent without duplicates. Readlogfiles turns a log of JSON lines into a CSV table or a
 * pipe-separated table.
 */
using System;
using System.IO;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using Xunit;

namespace CommonFrontEnd.Tests.Institution
{
    /// <summary>
    /// The rules beneath the instruction windows: a split's quantity taken from and given back
    /// to its parent, the parent-split pairs, and the transaction log's conversion.
    /// </summary>
    public class InstitutionMemoryTests
    {
        [Fact]
        public void ASplitBlocksAndItsRecallReleasesTheParentsPendingQuantity()
        {
            MainWindowVM.GetInstance.ParentInstructionMemory[9101] = new ParentInstructionModel { ParentInstructionID = 9101, Quantity = "1000", PendingQuantity = "1000" };

            // BLOCK subtracts and RELEASE adds on the quantity strings: 1000 − 400 = 600, then 600
            // + 150 = 750.
            MemoryManager.UpdateParentQtyFromSplitAction(9101, "BLOCK", "400");
            Assert.Equal("600", MainWindowVM.GetInstance.ParentInstructionMemory[9101].PendingQuantity);

            MemoryManager.UpdateParentQtyFromSplitAction(9101, "RELEASE", "150");
            Assert.Equal("750", MainWindowVM.GetInstance.ParentInstructionMemory[9101].PendingQuantity);

            // Neither an unknown parent nor a quantity that is no number changes anything.
            MemoryManager.UpdateParentQtyFromSplitAction(9199, "RELEASE", "150");
            MemoryManager.UpdateParentQtyFromSplitAction(9101, "RELEASE", "abc");
            Assert.Equal("750", MainWindowVM.GetInstance.ParentInstructionMemory[9101].PendingQuantity);
        }

        [Fact]
        public void EachSplitIsPairedWithItsParentOnce()
        {
            MemoryManager.UpdateParentIDSplitIdpairMemory(9201, 1);
            MemoryManager.UpdateParentIDSplitIdpairMemory(9201, 2);
            // Pairing split 1 a second time leaves the list unchanged, kept in the order the ids
            // were first added.
            MemoryManager.UpdateParentIDSplitIdpairMemory(9201, 1);

            Assert.Equal(new[] { 1, 2 }, MainWindowVM.GetInstance.ParentIDSplitIDpairMemory[9201].ToArray());
        }

        [Fact]
        public void TheTransactionLogIsConvertedToCsvAndPipeTables()
        {
            string folder = Path.Combine(Path.GetTempPath(), "INSTLog-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string log = Path.Combine(folder, "INST_20000_201_20261213.log");
            // The line that is not JSON is skipped. The columns are the field names in the order
            // first seen, and a record lacking a field gets an empty cell.
            File.WriteAllLines(log, new[]
            {
                "{\"SplitInstructionID\":7,\"ScripID\":\"RELIANCE\",\"Quantity\":400}",
                "not a record",
                "{\"SplitInstructionID\":8,\"ScripID\":\"TCS\",\"Remarks\":\"a,b|c\"}",
            });

            // A separator inside a value becomes a space: "a,b|c" turns into "a b|c" in the CSV
            // and "a,b c" in the pipe table. The comma gives a .csv file and the pipe a .txt file.
            string csv = MainWindowVM.Readlogfiles(log, ",");
            Assert.EndsWith(".csv", csv);
            Assert.Equal(new[] { "SplitInstructionID,ScripID,Quantity,Remarks", "7,RELIANCE,400,", "8,TCS,,a b|c" }, File.ReadAllLines(csv));

            string pipe = MainWindowVM.Readlogfiles(log, "|");
            Assert.EndsWith(".txt", pipe);
            Assert.Equal("8|TCS||a,b c", File.ReadAllLines(pipe)[2]);

            // A log that does not exist gives null rather than a path.
            Assert.Null(MainWindowVM.Readlogfiles(Path.Combine(folder, "missing.log"), ","));
        }
    }
}
