// Stand-in for the CallaTro service API: its accounts, saved to a JSON file at each change so
// that a restart keeps them.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Api
{
    public class AccountStore
    {
        private string path;
        private List<Account> accounts;

        public AccountStore(string path)
        {
            this.path = path;
            accounts = File.Exists(path)
                ? JsonConvert.DeserializeObject<List<Account>>(File.ReadAllText(path))
                : new List<Account>();
        }

        public Account findByEmail(string email)
        {
            return accounts.Find(a => string.Equals(a.email, email, StringComparison.OrdinalIgnoreCase));
        }

        public Account findByToken(string token)
        {
            return token == null ? null : accounts.Find(a => a.token == token);
        }

        public Account findByConfirmationCode(string code)
        {
            return code == null ? null : accounts.Find(a => a.confirmationCode == code);
        }

        public void add(Account account)
        {
            accounts.Add(account);
            save();
        }

        public void save()
        {
            File.WriteAllText(path, JsonConvert.SerializeObject(accounts, Formatting.Indented));
        }
    }
}
