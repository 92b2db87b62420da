using System.Linq;
using Brivelin.Preview;
using CyroLor;
using CyroLor.SceneObjects;
using Xunit;

namespace Tests
{
    public class CyroLorTests
    {
        [Fact]
        public void RectangleRoomHasFourWallsOfTheGivenSizes()
        {
            var config = new Configuration();
            var manager = new Manager(config, new BrivelinPreview(), new[] { "", "Objects", "Textures", "Materials", "AEC" });
            manager.UnRedoChanged += delegate { };
            // Display units are millimetres: 4 m by 3 m, walls 0.25 m thick and 2.5 m high.
            manager.Dimensions[0] = 4000;
            manager.Dimensions[1] = 3000;
            manager.Dimensions[7] = 250;
            manager.Dimensions[8] = 2500;

            manager.InsertRoom(RoomType.Rectangle);

            var walls = manager.Project.Walls.Cast<SceneWall>().ToList();
            Assert.Equal(4, walls.Count);
            Assert.Equal(new[] { 3.0, 3.0, 4.0, 4.0 }, walls.Select(w => System.Math.Round(w.Length, 6)).OrderBy(l => l));
            Assert.All(walls, w => Assert.Equal(0.25, w.Depth, 6));
            Assert.All(walls, w => Assert.Equal(2.5, w.Size.z, 6));
        }
    }
}
