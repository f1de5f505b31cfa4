/*
 * Checks that an AppController added to a cleared player becomes the Instance and builds the app
 * services after one frame, and that a second controller added later is destroyed while the first
 * stays the instance.
 */
using Common;
using UnityEngine;
using Xunit;

namespace IntegratedClient.Tests.Start
{
    public class AppControllerTests
    {
        [Fact]
        public void TheStartBuildsAppServicesAndStaysTheOnlyController()
        {
            StandInPlayer.Clear();
            var first = new GameObject("AppController").AddComponent<AppController>();
            StandInPlayer.RunFrame();
            Assert.Same(first, AppController.Instance);
            Assert.NotNull(App.Topics);
            Assert.NotNull(App.viewModelPubsub);
            Assert.NotNull(App.logger.Info);

            var second = new GameObject("AppController").AddComponent<AppController>();
            StandInPlayer.RunFrame();
            Assert.Same(first, AppController.Instance);
            // A destroyed Unity object compares as false, so this shows the second controller
            // removed itself.
            Assert.False(second);
            StandInPlayer.Clear();
        }
    }
}
