/*
 * Tests how HostRoomViewController picks a table's host and what it pushes for that host. Players
 * are weighted by their valid stored items, and an item with expireAt 0 counts as valid here.
 * SetHostView stores the picked name in App.database.CurrentHostUserName and pushes a
 * HostRoomViewModel and a tap model through the callback. GetHostUser, given an int seed, returns
 * the picked name, that player's info and items. A player without valid items is never picked, and
 * with no candidates nothing is pushed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Components;
using Components.RoomStoredItems;
using GameBase;
using Nornerio.CoreData.StoredItem;
using Nornerio.CoreData.User;
using Xunit;

namespace IntegratedClient.Tests.Home
{
    // The host room at a table: HostRoomViewController picks the host among the players by a draw weighted by
    // their valid stored items, seeded by the game id, and pushes the host's room and its tap handler.
    public sealed class HostRoomTests : IDisposable
    {
        readonly HomeApp app = new HomeApp(SceneType.RoomScene);

        public void Dispose() => app.Dispose();

        /// <summary>
        /// Each item gets a unique id, so the pushed room's items can be matched by id.
        /// </summary>
        static UserItem Item(string type, long expireAt = 0) =>
            new UserItem { id = type + "-" + Guid.NewGuid().ToString("N"), Seed = new UserItemSeed { type = type }, expireAt = expireAt };

        static UserPropInfo User(string name, params UserItem[] items) => new UserPropInfo { userName = name, items = items };

        /// <summary>
        /// ann has one valid item, bob two, cat none, and dan one valid and one expired, so cat can
        /// never host.
        /// </summary>
        static readonly UserPropInfo[] Players =
        {
            User("ann", Item("frame")),
            User("bob", Item("host-room"), Item("tile-bg")),
            User("cat"),
            User("dan", Item("room-decoration"), Item("frame", expireAt: 1)),
        };

        static List<object> SetHostView(UserPropInfo[] players, string gameId)
        {
            var pushed = new List<object>();
            // The pushed list records every model handed over; the seat of a player is their index
            // in the players array, cast to TSeatType.
            HostRoomViewController.SetHostView(players, pushed.Add, name => (TSeatType)Array.FindIndex(players, p => p.userName == name),
                TimeSpan.Zero, gameId, isInHistory: true, hideHonor: true);
            return pushed;
        }

        [Fact]
        public void The_host_picked_for_a_game_id_is_the_same_on_each_call()
        {
            var pushed = SetHostView(Players, "game-7");
            var host = App.database.CurrentHostUserName;
            // Any candidate but cat may win; what is fixed is that the same game id gives the same
            // host.
            Assert.Contains(host, new[] { "ann", "bob", "dan" });
            for (var i = 0; i < 5; i++)
            {
                SetHostView(Players, "game-7");
                Assert.Equal(host, App.database.CurrentHostUserName);
            }

            var room = pushed.OfType<HostRoomViewModel>().Single();
            var hostInfo = Players.Single(p => p.userName == host);
            // The room shows only the host's valid items, in their stored order.
            Assert.Equal(hostInfo.items.Where(i => i.expireAt == 0).Select(i => i.id), room.Items.Select(i => i.id));
            // IsSelf holds only when ann hosts.
            Assert.Equal(host == "ann", room.IsSelf);
            Assert.NotNull(pushed.OfType<HostRoomTapEventView.Model>().Single().OnTap);
        }

        [Fact]
        public void Only_players_with_valid_items_host_and_without_any_nothing_is_shown()
        {
            // Among cat, eve (whose only item has expired) and bob, only bob can host, whatever
            // the seed; he has two valid items.
            var (alone, info, items) = HostRoomViewController.GetHostUser(new[] { Players[2], User("eve", Item("frame", expireAt: 1)), Players[1] }, App.database, 3);
            Assert.Equal("bob", alone);
            Assert.Same(Players[1], info);
            Assert.Equal(2, items.Count());

            App.database.CurrentHostUserName = "before";
            // Take(1) leaves cat alone, so there is no candidate, nothing is pushed and the
            // earlier host name stays.
            Assert.Empty(SetHostView(new[] { Players[2], User("eve", Item("honor")) }.Take(1).ToArray(), "game-8"));
            Assert.Equal("before", App.database.CurrentHostUserName);
            Assert.Null(HostRoomViewController.GetHostUser(new UserPropInfo[0], App.database, 1).Item1);
        }

        [Fact]
        public void Each_weighted_player_hosts_some_game()
        {
            // Seeds 0 to 59 reach all three weighted players, and never cat.
            var hosts = Enumerable.Range(0, 60).Select(i => HostRoomViewController.GetHostUser(Players, App.database, i).Item1).Distinct();
            Assert.Equal(new[] { "ann", "bob", "dan" }, hosts.OrderBy(h => h));
        }
    }
}
