using System.Collections.Generic;
using Xunit;

public class UtilTests
{
	[Fact]
	public void GraphScoresBecomeFriends()
	{
		List<object> friends = Util.DeserializeScores("{\"data\":[{\"score\":4,\"user\":{\"first_name\":\"Anna\",\"id\":\"1001\"}},{\"score\":12,\"user\":{\"first_name\":\"Boris\",\"id\":\"1002\"}}]}");
		Assert.Equal(2, friends.Count);
		Dictionary<string, string> friend = Util.GetFriend(friends, 1);
		Assert.Equal(new[] { "12", "1002", "Boris" }, new[] { friend["score"], friend["id"], friend["first_name"] });
		Assert.Equal("/1002/picture?width=128&height=128", Util.GetPictureURL(friend["id"], 128, 128, string.Empty));
	}
}
