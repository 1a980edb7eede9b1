/*
 * Checks the model classes built from vault metadata: variables with their flags and attributes,
 * revision number schemes with their components, and workflow tables. Each test seeds a fresh
 * TestVault first, with flags, attributes, revision components or extra workflows. Only then does
 * it construct the model under test, because the model's constructor reads that state, as the
 * refusal test shows by expecting the constructor itself to throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EdmLib;
using Xunit;

namespace CylaNor.SDK.EPDM.Tests
{
    public class ModelTests
    {
        [Fact]
        public void E10_VariableModelsReadFlagsAndAttributes()
        {
            using (var tv = new TestVault())
            {
                // The two flags are OR-ed into one bit field. The test expects HasMandatoryFlag
                // and HasUniqueFlag to each pick out their own bit.
                tv.Description.Flags = (int)(EdmVariableFlags.EdmVarFlags_Mandatory | EdmVariableFlags.EdmVarFlags_Unique);
                tv.Description.AddAttribute("Description", "$PRPSHEET", " SLDPRT, .slddrw,,sldprt");
                tv.Number.Flags = (int)EdmVariableFlags.EdmVarFlags_VersionLessUseNewestVersion;
                var variables = new VariableCollection(tv.Vault);
                Assert.Equal(2, variables.Count());
                // Lookup by name ignores case, so "DESCRIPTION" finds Description. An unknown name
                // gives null, but an unknown id throws KeyNotFoundException.
                Variable description = variables["DESCRIPTION"];
                Assert.Same(description, variables[tv.Description.ID]);
                Assert.Null(variables["Weight"]);
                Assert.Throws<KeyNotFoundException>(() => variables[99999]);
                Assert.True(description.HasMandatoryFlag && description.HasUniqueFlag && description.IsStringVariable);
                Assert.False(description.IsVersionFree);
                Assert.True(variables["Number"].IsVersionFree && variables["Number"].IsInt32Variable);
                Assert.True(description.HasPrpSheetAttribute);
                Assert.False(variables["Number"].HasPrpSheetAttribute);
                // Extensions are kept lower case with a dot, once each.
                Assert.Equal("Description", description.GetAttributeName("$prpsheet", ".SLDDRW"));
                // An empty section matches no attribute, so the result is the empty string.
                Assert.Equal("", description.GetAttributeName("", "sldprt"));
                Assert.Equal(new[] { ".sldprt", ".slddrw" }, new VariableAttribute(tv.Description.Attributes[0]).Extensions);
                // A null extension list gives an empty collection, not null.
                Assert.Empty(new VariableAttribute(new EdmAttribute("Title", "Block", null)).Extensions);
            }
        }

        /// <summary>
        /// Adds one revision component record. The flag chooses between a format string and a
        /// newline-separated list held in data, and initialCounter is what parsing falls back to.
        /// </summary>
        private static void AddComponent(TestVault tv, int id, string name, EdmRevComponentFlag flag, string data, int initialCounter)
        {
            tv.Vault.RevisionComponents.Add(new EdmRevComponent2 { mlComponentID = id, mbsComponentName = name, mlEdmRevComponentFlags = (int)flag, mbsData = data, mlInitialCounter = initialCounter });
        }

        [Fact]
        public void E11_RevisionNumbersExpandAndParse()
        {
            using (var tv = new TestVault())
            {
                AddComponent(tv, 1, "Letter", EdmRevComponentFlag.EdmRevComponentFlag_FormatString, "%C", 1);
                AddComponent(tv, 2, "Step", EdmRevComponentFlag.EdmRevComponentFlag_StringList, "a\nb", 0);
                AddComponent(tv, 3, "Counter", EdmRevComponentFlag.EdmRevComponentFlag_FormatString, "%03d", 0);
                // A scheme names components by id in "%<id>n". "%1n.%2n" is Letter, a literal dot,
                // then Step, so ComponentsCount is 2.
                tv.Vault.RevisionNumbers.Add(new EdmRevNo { mlRevNoID = 7, mbsRevNoName = "Standard", mbsData = "%1n.%2n" });
                tv.Vault.RevisionNumbers.Add(new EdmRevNo { mlRevNoID = 8, mbsRevNoName = "Numbered", mbsData = "R%3n" });
                var numbers = new RevisionNumbers(tv.Vault);
                Assert.Equal(2, numbers.Count);
                RevisionNumber standard = numbers["standard"];
                Assert.Same(standard, numbers[7]);
                Assert.Equal("%1n.%2n", standard.Format);
                Assert.Equal(2, standard.ComponentsCount);
                // Letter formats with "%C", so counter 3 gives the third letter, "C". Counter 0
                // gives "".
                Assert.Equal("C", standard["letter"].GetComponentValue(3));
                Assert.Equal("", standard[1].GetComponentValue(0));
                // Step's list "a\nb" is 1-based: counter 2 gives "b", and 9 lies beyond the list
                // and gives "".
                Assert.Equal("b", standard[2].GetComponentValue(2));
                Assert.Equal("", standard[2].GetComponentValue(9));
                Assert.Null(standard["Missing"]);

                // Parsing reverses the expansion. "C" gives Letter counter 3 and "b" gives Step
                // counter 2, listed in scheme order.
                EdmRevCounter[] counters = standard.GetRevisionCounterFromString("C.b");
                Assert.Equal(new[] { "Letter", "Step" }, counters.Select(c => c.mbsComponentName));
                Assert.Equal(new[] { 3, 2 }, counters.Select(c => c.mlCounter));
                // An empty part after the dot gives a counter of 0 for Step.
                Assert.Equal(new[] { 3, 0 }, standard.GetRevisionCounterFromString("C.").Select(c => c.mlCounter));
                // A string that is no revision of the scheme gives the initial counters; case counts.
                Assert.Equal(new[] { 1, 0 }, standard.GetRevisionCounterFromString("c.B").Select(c => c.mlCounter));
                // "R%3n" with "%03d": the literal "R" is stripped and "042" reads as 42.
                Assert.Equal(42, numbers["Numbered"].GetRevisionCounterFromString("R042").Single().mlCounter);
                Assert.Null(numbers["None"]);
            }
        }

        [Fact]
        public void E11_UnknownRevisionComponentsAreRefused()
        {
            using (var tv = new TestVault())
            {
                // Two broken components: "%q" is an unknown format code, and flag 0 marks neither
                // a format string nor a list.
                AddComponent(tv, 1, "Odd", EdmRevComponentFlag.EdmRevComponentFlag_FormatString, "%q", 0);
                AddComponent(tv, 2, "None", 0, "", 0);
                tv.Vault.RevisionNumbers.Add(new EdmRevNo { mlRevNoID = 1, mbsRevNoName = "Odd", mbsData = "%1n" });
                // Assert.Throws requires the exact type System.Exception, not a subclass.
                Assert.Throws<Exception>(() => new RevisionNumbers(tv.Vault));
                // The scheme is replaced so that it uses only component 2, which tests the
                // flagless component on its own.
                tv.Vault.RevisionNumbers[0] = new EdmRevNo { mlRevNoID = 1, mbsRevNoName = "None", mbsData = "%2n" };
                Assert.Throws<Exception>(() => new RevisionNumbers(tv.Vault));
            }
        }

        [Fact]
        public void E12_WorkflowTablesOfStatesAndTransitions()
        {
            using (var tv = new TestVault())
            {
                // The apostrophe checks that lookups by workflow name still work when the name
                // contains a quote character.
                EdmWorkflow change = tv.Vault.AddWorkflow("O'Neil change");
                EdmState open = change.AddState("Open"), closed = change.AddState("Closed");
                EdmTransition close = change.AddTransition("Close", open, closed);
                // Reopen crosses workflows, from Release's Released state into the new workflow's
                // Open state.
                EdmTransition reopen = tv.Release.AddTransition("Reopen", tv.Released, open);
                EdmWorkflow still = tv.Vault.AddWorkflow("Still");
                still.AddState("Only");
                var data = new WorkflowData(tv.Vault);

                // WIP is Release's first status and Approve is WIP's first outgoing transition.
                Assert.Equal(tv.Wip.ID, data.GetFirstStatusIdOfWorkflow(tv.Release.ID));
                Assert.Equal(tv.Approve.ID, data.GetFirstTransitionIdBasedOnSourceStatus(tv.Wip.ID));
                Assert.Equal(tv.Released.ID, data.GetDestinationStatusId(tv.Approve.ID));
                Assert.Equal("Released", data.GetDestinationStatusName(tv.Approve.ID.ToString()));
                Assert.Equal(change.ID, data.GetWorkflowId("O'Neil change"));
                Assert.Equal("Release", data.GetWorkflowNameBasedOnStatus(tv.Wip.ID));
                StatusData status = data.GetStatusData("O'Neil change", "Closed");
                Assert.Equal(closed.ID, status.StatusId);
                Assert.Equal("O'Neil change", status.WorkflowName);

                // A transition into another workflow leads there.
                TransitionData transition = data.GetTransitionData(reopen.ID);
                Assert.Equal("Release", transition.SourceWorkflowName);
                Assert.Equal("Released", transition.SourceStatusName);
                Assert.Equal("O'Neil change", transition.DestinationWorkflowName);
                Assert.Equal(open.ID, transition.DestinationStatusId);
                Assert.Equal("Reopen [ID = " + reopen.ID + "]", transition.TransitionDisplayName);
                // All five names must match, and only Close goes from Open to Closed within one
                // workflow.
                Assert.Equal(new List<int> { close.ID }, data.GetTransitionIdList("O'Neil change", "Open", "Close", "O'Neil change", "Closed"));

                // Which workflows and states lead anywhere
                Assert.Equal(new[] { true, true, false }, data.Workflow.Rows.Cast<System.Data.DataRow>().Skip(1).Select(r => (bool)r["HasTransition"]));
                Assert.True((bool)data.Workflow.Select("WorkflowId = " + still.ID)[0]["HasStatus"]);
                // Closed has no outgoing transition, while Released gained one through Reopen.
                Assert.False((bool)data.Status.Select("StatusId = " + closed.ID)[0]["HasTransition"]);
                Assert.True((bool)data.Status.Select("StatusId = " + tv.Released.ID)[0]["HasTransition"]);

                // Unknown or unreadable ids give empty data.
                Assert.Equal(0, data.GetTransitionData("x").TransitionId);
                Assert.Equal(0, data.GetStatusData(99999).StatusId);
                Assert.Equal("", data.GetStatusName(99999));
                Assert.Equal(0, data.GetStatusId(tv.Release.ID, "Closed"));
            }
        }
    }
}
