// Stand-in for the game's servers: the accounts and players, kept in a JSON file under the folder that
// --data gives, so a second run with the same folder finds them again. Every change is written at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer
{
    public class Account
    {
        public string Password { get; set; }
        public int PlayerId { get; set; }
    }

    public class PlayerRecord
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Exp { get; set; }
        public Dictionary<int, int> WeaponExp { get; set; } = new Dictionary<int, int>();
        public int Coins { get; set; }
        public List<int> Items { get; set; } = new List<int>();
        public Dictionary<int, int> Dress { get; set; } = new Dictionary<int, int>();
        public int EventId { get; set; }
    }

    public class Store
    {
        // Editor accounts by name, web accounts by uid; a PlayerId of 0 means no role yet.
        public Dictionary<string, Account> Accounts { get; set; } = new Dictionary<string, Account>();
        public Dictionary<string, int> WebUids { get; set; } = new Dictionary<string, int>();
        public Dictionary<int, PlayerRecord> Players { get; set; } = new Dictionary<int, PlayerRecord>();
        public int NextPlayerId { get; set; } = 10001;

        string mFile;

        public static Store Load(string folder)
        {
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "game-server.json");
            Store store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
            store.mFile = file;
            return store;
        }

        public void Save()
        {
            File.WriteAllText(mFile, JsonSerializer.Serialize(this, new JsonSerializerOptions { WriteIndented = true }));
        }

        public PlayerRecord NewPlayer(string name, int coins)
        {
            PlayerRecord p = new PlayerRecord { Id = NextPlayerId++, Name = name, Coins = coins };
            Players[p.Id] = p;
            return p;
        }
    }
}
