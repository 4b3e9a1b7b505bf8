/*
 * Tests the city and state services, which take plain names and ids rather than model objects,
 * together with their paged lists. Each test uses unique names and gets a row's id by looking the
 * name up with the service's exists check. The tests pin down which rows count: a deleted city or
 * state drops out of lookups, lists, paged counts and the duplicate check, so its name can be
 * added again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BusinessLib.City;
using BusinessLib.State;
using ModelLib.DatabaseModels;
using Xunit;
using static Tests.AppFixture;

namespace Tests
{
    [Collection("app")]
    public class LocationTests(AppFixture app)
    {
        [Fact]
        public async Task City_jobs_add_get_update_list_check_and_delete()
        {
            var name = Unique("City");
            // Add returns no row that the test uses; CheckIfCityExists supplies the stored city
            // and its id.
            Assert.True(Read(await app.Service<ICity>().Add(name)).IsSuccess);
            var city = Data<City>(await app.Service<ICity>().CheckIfCityExists(name));
            Assert.Equal(name, Data<City>(await app.Service<ICity>().GetDataById(city.CityId)).city);

            var renamed = Unique("City");
            Assert.True(Read(await app.Service<ICity>().Update(city.CityId, renamed)).IsSuccess);
            Assert.Contains(Data<List<City>>(await app.Service<ICity>().List()), c => c.city == renamed);

            await app.Service<ICity>().Add(Unique("City"));
            // After Delete, the renamed city is missing from List and from the name check.
            Assert.True(Read(await app.Service<ICity>().Delete(city.CityId)).IsSuccess);
            Assert.DoesNotContain(Data<List<City>>(await app.Service<ICity>().List()), c => c.city == renamed);
            Assert.False(Read(await app.Service<ICity>().CheckIfCityExists(renamed)).IsSuccess);
        }

        [Fact]
        public async Task City_names_are_unique_among_valid_rows_only()
        {
            var name = Unique("City");
            var other = Unique("City");
            await app.Service<ICity>().Add(name);
            await app.Service<ICity>().Add(other);
            var first = Data<City>(await app.Service<ICity>().CheckIfCityExists(name));

            // Adding a taken name, or renaming a city to another city's name, is refused. Renaming
            // a city to its own name passes, because its own row is left out of the check.
            Assert.Equal("City already exists.", Read(await app.Service<ICity>().Add(name)).ErrorMessage);
            Assert.Equal("City already exists.", Read(await app.Service<ICity>().Update(first.CityId, other)).ErrorMessage);
            Assert.True(Read(await app.Service<ICity>().Update(first.CityId, name)).IsSuccess);

            // Once a city is deleted its name can be added again. Unknown ids fail the same way on
            // Delete and on Update.
            await app.Service<ICity>().Delete(first.CityId);
            Assert.True(Read(await app.Service<ICity>().Add(name)).IsSuccess);
            Assert.Equal("City not found.", Read(await app.Service<ICity>().Delete(long.MaxValue)).ErrorMessage);
            Assert.Equal("City not found.", Read(await app.Service<ICity>().Update(long.MaxValue, Unique("City"))).ErrorMessage);
        }

        [Fact]
        public async Task City_page_counts_matches_and_orders_both_ways()
        {
            var stem = Unique("Pg");
            // Three live cities (stem plus b, a, c) and a deleted stem plus d. Ascending page 1 of
            // size 2 gives a then b, and the count of 3 shows the deleted row is left out and that
            // the upper-cased stem still matches.
            foreach (var suffix in new[] { "b", "a", "c" }) await app.Service<ICity>().Add(stem + suffix);
            await app.Service<ICity>().Add(stem + "d");
            var deleted = Data<City>(await app.Service<ICity>().CheckIfCityExists(stem + "d"));
            await app.Service<ICity>().Delete(deleted.CityId);

            var (ascending, count) = await app.Service<ICity>().GetCityData(stem.ToUpper(), 1, 2, "city", "asc");
            Assert.Equal(3, count);
            Assert.Equal(new[] { stem + "a", stem + "b" }, Rows<City>(ascending).Select(c => c.city));
            // Descending, the order is c, b, a, so page 2 of size 2 holds only a.
            var (descending, _) = await app.Service<ICity>().GetCityData(stem, 2, 2, "city", "desc");
            Assert.Equal(new[] { stem + "a" }, Rows<City>(descending).Select(c => c.city));
        }

        [Fact]
        public async Task State_jobs_add_get_update_list_check_and_delete()
        {
            var name = Unique("State");
            Assert.True(Read(await app.Service<Istate>().Add(name)).IsSuccess);
            // The state messages begin in lower case and are compared exactly.
            Assert.Equal("state already exists.", Read(await app.Service<Istate>().Add(name)).ErrorMessage);
            var state = Data<State>(await app.Service<Istate>().CheckIfstateExists(name));
            Assert.Equal(name, Data<State>(await app.Service<Istate>().GetDataById(state.stateId)).state);

            var renamed = Unique("State");
            Assert.True(Read(await app.Service<Istate>().Update(state.stateId, renamed)).IsSuccess);
            Assert.Contains(Data<List<State>>(await app.Service<Istate>().List()), s => s.state == renamed);

            await app.Service<Istate>().Add(Unique("State"));
            Assert.True(Read(await app.Service<Istate>().Delete(state.stateId)).IsSuccess);
            Assert.DoesNotContain(Data<List<State>>(await app.Service<Istate>().List()), s => s.state == renamed);
            Assert.False(Read(await app.Service<Istate>().CheckIfstateExists(renamed)).IsSuccess);
            // A deleted state's name can be added again, and an unknown id gives "state not
            // found.".
            Assert.True(Read(await app.Service<Istate>().Add(renamed)).IsSuccess);
            Assert.Equal("state not found.", Read(await app.Service<Istate>().Delete(long.MaxValue)).ErrorMessage);
        }

        [Fact]
        public async Task State_page_counts_matches_and_orders_both_ways()
        {
            var stem = Unique("Pg");
            foreach (var suffix in new[] { "b", "a", "c" }) await app.Service<Istate>().Add(stem + suffix);

            // Ascending page 1 of size 2 gives a then b with a count of 3; descending page 1 of
            // size 1 gives c alone.
            var (ascending, count) = await app.Service<Istate>().GetstateData(stem, 1, 2, "state", "asc");
            Assert.Equal(3, count);
            Assert.Equal(new[] { stem + "a", stem + "b" }, Rows<State>(ascending).Select(s => s.state));
            var (descending, _) = await app.Service<Istate>().GetstateData(stem, 1, 1, "state", "desc");
            Assert.Equal(new[] { stem + "c" }, Rows<State>(descending).Select(s => s.state));
        }
    }
}
