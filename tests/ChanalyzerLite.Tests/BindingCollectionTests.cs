/*
 * Checks BindingCollection both as a grid's data source and as a plain list. After a sort, an add,
 * an insert and a replace, the grid's rows must match the list order, and adding to the list
 * during a foreach must not disturb the loop.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Ralnovan.Core.Utils;
using RalnoVan.Utils;
using Xunit;

namespace ChanalyzerLite.Tests
{
    /// <summary>
    /// A sorted BindingCollection behind a grid, bound through a BindingSource as GridTool binds it.
    /// </summary>
    public class BindingCollectionTests
    {
        /// <summary>
        /// Every channel shares frequency and width, so only Max differs and decides the sort
        /// order.
        /// </summary>
        private static Channel WithMax(int name, float max)
        {
            Channel channel = new Channel(name, 2412, 22);
            channel.Max = max;
            return channel;
        }

        private static void AssertRowsFollowTheList(DataGridView grid, BindingCollection<Channel> channels)
        {
            // Pumps pending messages so the grid has applied the list's change notifications
            // before its rows are compared.
            Application.DoEvents();
            Assert.Equal(channels.Count, grid.Rows.Count);
            for (int i = 0; i < channels.Count; i++)
            {
                Assert.Equal(((Channel)channels[i]).Name, grid.Rows[i].Cells["Name"].Value);
            }
        }

        [Fact]
        public void GridShowsASortedListInOrderThroughEachChange()
        {
            using (Form form = new Form())
            {
                DataGridView grid = new DataGridView();
                grid.AllowUserToAddRows = false;
                form.Controls.Add(grid);
                BindingCollection<Channel> channels = new BindingCollection<Channel>(form);
                channels.Add(WithMax(1, 5));
                channels.Add(WithMax(2, 1));
                channels.Add(WithMax(3, 3));
                grid.DataSource = new BindingSource(channels, null);
                form.Show();

                // Sorting by Max ascending turns maxima 5, 1, 3 (names 1, 2, 3) into the order 2,
                // 3, 1.
                channels.ApplySort(TypeDescriptor.GetProperties(typeof(Channel))["Max"], ListSortDirection.Ascending);
                Assert.Equal(2, ((Channel)channels[0]).Name);
                AssertRowsFollowTheList(grid, channels);

                // Add returns the sorted position: Max 2 falls between 1 and 3, so it lands at
                // index 1.
                Assert.Equal(1, channels.Add(WithMax(4, 2)));
                AssertRowsFollowTheList(grid, channels);

                // Insert and the indexer put items at a given position; the test only asks that
                // the grid shows the list in whatever order results.
                channels.Insert(0, WithMax(5, 10));
                AssertRowsFollowTheList(grid, channels);

                channels[0] = WithMax(6, 4);
                AssertRowsFollowTheList(grid, channels);
            }
        }

        [Fact]
        public void ListChangedWhileEnumeratedLeavesTheEnumerationWhole()
        {
            BindingCollection<Channel> channels = new BindingCollection<Channel>(null);
            channels.Add(WithMax(1, 5));
            channels.Add(WithMax(2, 1));
            int seen = 0;
            // Two items exist when the loop starts, and each pass adds one. The loop must still
            // visit exactly the original two, leaving four items in all.
            foreach (Channel channel in channels)
            {
                channels.Add(WithMax(channel.Name + 10, 0));
                seen++;
            }
            Assert.Equal(2, seen);
            Assert.Equal(4, channels.Count);
        }
    }
}
