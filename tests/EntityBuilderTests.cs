/*
 * Checks the storage of entity-class XML and assemblies, the table description from
 * GetSystemDataSource and the DataSet that GetSystemData loads from it, and the two ScriptLog
 * queries.
 */
using System.Data;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Data.Sqlite;
using Xunit;

namespace PELTANIX.VUE.DeploymentManager.Tests
{
    public class EntityBuilderTests : DatabaseTest
    {
        [Fact]
        public void EntityClassesAndAssemblies()
        {
            // Customer is saved twice, and the later XML replaces the earlier one, since the test
            // expects a single Customer row that contains the Name field.
            Business.SaveEntityClass("<Entity Name=\"Customer\"><Field Name=\"Id\"/></Entity>");
            // With no Name attribute, the class is listed under its root element name, Order.
            Business.SaveEntityClass("<Order/>");
            Business.SaveEntityClass("<Entity Name=\"Customer\"><Field Name=\"Name\"/></Entity>");
            // Text that is not XML makes SaveEntityClass throw XmlException.
            Assert.Throws<XmlException>(() => Business.SaveEntityClass("Customer"));
            Business.SaveAssembly("7", new byte[] { 1, 2 }, "class Customer {}");
            Business.SaveAssembly("8", new byte[] { 3 }, "class Order {}");

            DataSet data = Business.GetEntityData();
            Assert.Equal(new[] { "Customer", "Order" }, Column(data.Tables["EntityClass"], "EntityName"));
            Assert.Contains("\"Name\"/>", Column(data.Tables["EntityClass"], "EntityXml")[0]);
            Assert.Equal(new[] { "7", "8" }, Column(data.Tables["EntityAssembly"], "AssemblyID"));
            Assert.Equal("class Order {}", Column(data.Tables["EntityAssembly"], "CsCode")[1]);
        }

        [Fact]
        public void SystemDataSourceAndData()
        {
            SaveProject("Shop");
            XElement source = Business.GetSystemDataSource();
            string[] tables = source.Elements("Table").Select(table => (string)table.Attribute("Name")).ToArray();
            // A fresh database already describes thirteen tables, ScriptLog among them.
            Assert.Equal(13, tables.Length);
            Assert.Contains("ScriptLog", tables);
            Assert.Equal(new[] { "ProjectID", "ProjectName", "Description" },
                source.Elements("Table").Single(table => (string)table.Attribute("Name") == "Project")
                    .Elements("Column").Select(column => (string)column.Attribute("Name")));

            DataSet data = Business.GetSystemData(source);
            // GetSystemData returns one DataTable per Table element, named after it and in the
            // same order.
            Assert.Equal(tables, data.Tables.Cast<DataTable>().Select(table => table.TableName));
            Assert.Equal(new[] { "Shop" }, Column(data.Tables["Project"], "ProjectName"));
            // ServerType holds three rows although this test saved none, so those rows come with
            // the new database.
            Assert.Equal(3, data.Tables["ServerType"].Rows.Count);
        }

        [Fact]
        public void BaselineScriptLog()
        {
            // Called for its side effect: the business layer creates the database and its tables
            // before the raw INSERT below.
            Business.GetProjectNames();
            using (SqliteConnection connection = new SqliteConnection(ConnectionString))
            using (SqliteCommand command = new SqliteCommand("INSERT INTO ScriptLog (BaselineVersionName, IMPLName, ScriptName) VALUES " +
                "('B1', NULL, 'a.sql'), ('B1', 'ImplX', 'b.sql'), ('B2', NULL, 'c.sql'), ('B2', 'ImplY', 'd.sql')", connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }

            // Baseline B1 yields only its row with a NULL IMPLName, and ImplX yields only its own
            // script.
            Assert.Equal(new[] { "a.sql" }, Column(Business.GetBaselineScriptLogDetails("B1"), "ScriptName"));
            Assert.Equal(new[] { "b.sql" }, Column(Business.GetPSspecificChangesFromBaseline("ImplX"), "ScriptName"));
        }
    }
}
