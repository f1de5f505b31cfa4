/*
 * Tests ClojureMapper, which fills C# fields from Clojure data read by EdnReader. Each map key is
 * matched against the name in a field's CommField attribute. Nested maps become nested classes,
 * vectors become arrays or tuples, sets become HashSets, and keywords become strings or enum
 * members. When a value cannot be converted, an optional callback receives the error and the rest
 * of the object is still mapped. Without the callback, MapTo throws.
 */
using System;
using System.Collections.Generic;
using clojure.lang;
using Nornerio.CoreData.Pattern;
using Nornerio.CoreData.Pattern.Clojure;
using Xunit;

namespace IntegratedClient.Tests.Libraries
{
    // Clojure data into C# classes with ClojureMapper.
    public class ClojureMapperTests
    {
        public enum Rank
        {
            [CommField("rank/low")] Low,
            [CommField("rank/high")] High,
            /// <summary>
            /// A keyword that matches no CommField name maps to the member marked UnknownField, as
            /// :rank/what does in the first test.
            /// </summary>
            [UnknownField] Unknown
        }

        public class Seat
        {
            [CommField("seat/id")] public int Id;
            [CommField("seat/rank")] public Rank Rank;
        }

        public class Table
        {
            [CommField("table/name")] public string Name;
            [CommField("table/seats")] public Seat[] Seats;
            [CommField("table/scores")] public Dictionary<string, long> Scores;
            [CommField("table/tags")] public HashSet<string> Tags;
            [CommField("table/pos")] public (float X, float Y) Pos;
            /// <summary>
            /// The input never names :table/mode, so this initializer's value survives mapping:
            /// fields with no matching key are left untouched.
            /// </summary>
            [CommField("table/mode")] public Rank Mode = Rank.High;
        }

        /// <summary>
        /// Reads one EDN form into Clojure objects; every input goes through here before the mapper
        /// sees it.
        /// </summary>
        private static object Clj(string edn) => EdnReader.readString(edn, PersistentHashMap.EMPTY);

        [Fact]
        public void Nested_maps_vectors_and_keywords_fill_a_typed_class()
        {
            // The :table/scores keys are a keyword and a string, and both come out as plain
            // strings. The vector [1.5 2] fills the float tuple even though 2 is read as an
            // integer.
            var table = ClojureMapper.MapTo<Table>(Clj(
                "{:table/name :room/east, :table/seats [{:seat/id 1, :seat/rank :rank/low} {:seat/id 2, :seat/rank :rank/what}]," +
                " :table/scores {:alice 3, \"bob\" 5}, :table/tags #{\"a\" \"b\"}, :table/pos [1.5 2]}"));

            Assert.Equal("room/east", table.Name);
            Assert.Equal(new[] {1, 2}, Array.ConvertAll(table.Seats, s => s.Id));
            Assert.Equal(new[] {Rank.Low, Rank.Unknown}, Array.ConvertAll(table.Seats, s => s.Rank));
            Assert.Equal(new Dictionary<string, long> {{"alice", 3}, {"bob", 5}}, table.Scores);
            Assert.Equal(new HashSet<string> {"a", "b"}, table.Tags);
            Assert.Equal((1.5f, 2f), table.Pos);
            Assert.Equal(Rank.High, table.Mode);
            // The namespaced keyword :a/b becomes "a/b" with its namespace kept, just as
            // :room/east became "room/east".
            Assert.Equal(new[] {"a/b", "c"}, Clj("[:a/b \"c\"]").MapTo<string[]>());
        }

        [Fact]
        public void A_type_mismatch_goes_to_the_error_callback_and_the_rest_still_maps()
        {
            var data = Clj("{:table/name 42, :table/seats [{:seat/id 7}]}");
            var errors = new List<(ArgumentException, object, object, Type)>();

            var table = ClojureMapper.MapTo<Table>(data, (e, key, value, type) => errors.Add((e, key, value, type)));

            var (_, badKey, badValue, owner) = Assert.Single(errors);
            Assert.Equal(Keyword.intern("table/name"), badKey);
            // EDN integers are read as long, so the rejected value is 42L rather than the int 42.
            Assert.Equal(42L, badValue);
            Assert.Equal(typeof(Table), owner);
            Assert.Null(table.Name);
            Assert.Equal(7, Assert.Single(table.Seats).Id);
            Assert.Throws<ArgumentException>(() => ClojureMapper.MapTo<Table>(data));
        }
    }
}
