// Stand-in for the game's server: a small HTTP server on 127.0.0.1 at the caller's port, answering
// the requests the game's client sends with JSON computed from its own small data: the cards it
// knows, a gacha pool, and one player's cards.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public class GameServer : IDisposable
{
	// id, star, skillId, HP, ATK, cost, resType, clan, maxLevel
	static readonly int[][] cards =
	{
		new[] { 1001, 3, 501, 1200, 300, 5, 0, 1, 30 },
		new[] { 1002, 2, 502, 800, 350, 4, 0, 1, 25 },
		new[] { 2001, 4, 503, 1500, 420, 7, 1, 2, 40 },
		new[] { 91005, 1, 504, 500, 100, 2, 0, 3, 10 },
		new[] { 91006, 1, 505, 600, 120, 2, 1, 3, 10 },
	};

	// The player's last gacha draws from this pool: card id and weight.
	static readonly int[][] gachaPool = { new[] { 1002, 6 }, new[] { 2001, 1 }, new[] { 91005, 3 } };

	readonly HttpListener listener = new HttpListener();
	readonly Random random = new Random();
	// The player's cards: card id, level, evolve level, in the deck (1) or not (0).
	readonly List<int[]> playerCards = new List<int[]> { new[] { 1001, 12, 1, 1 }, new[] { 1002, 5, 0, 0 }, new[] { 91005, 1, 0, 0 } };

	public GameServer(int port)
	{
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Task.Run(Serve);
	}

	public void Dispose()
	{
		listener.Close();
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = await listener.GetContextAsync();
			}
			catch (Exception)
			{
				return;
			}
			object answer;
			lock (playerCards)
			{
				answer = Answer(context.Request.Url.AbsolutePath.Trim('/'), context.Request.QueryString["id"]);
			}
			byte[] body = Encoding.UTF8.GetBytes(answer == null ? "unknown request" : JsonSerializer.Serialize(answer));
			context.Response.StatusCode = answer == null ? 404 : 200;
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	object Answer(string request, string id)
	{
		switch (request)
		{
			case "card/detail":
				int cardId;
				if (!int.TryParse(id, out cardId) || !cards.Any(c => c[0] == cardId)) return null;
				int[] owned = playerCards.FirstOrDefault(p => p[0] == cardId);
				return Card(owned ?? new[] { cardId, 1, 0, 0 });
			case "gacha/retry":
				int pick = random.Next(gachaPool.Sum(g => g[1]));
				int[] drawn = gachaPool.First(g => (pick -= g[1]) < 0);
				int[] card = { drawn[0], 1, 0, 0 };
				playerCards.Add(card);
				return Card(card);
			case "merge/enhance_cards":
				return playerCards.Where(p => p[3] == 0).Select(Card).ToArray();
		}
		return null;
	}

	static Dictionary<string, int> Card(int[] owned)
	{
		int[] c = cards.First(k => k[0] == owned[0]);
		return new Dictionary<string, int>
		{
			{ "id", c[0] }, { "baseId", c[0] }, { "level", owned[1] }, { "maxLevel", c[8] }, { "star", c[1] },
			{ "skillId", c[2] }, { "HP", c[3] + 20 * (owned[1] - 1) }, { "ATK", c[4] + 5 * (owned[1] - 1) },
			{ "cost", c[5] }, { "evolveLevel", owned[2] }, { "resType", c[6] }, { "clan", c[7] },
		};
	}
}
