// Stand-in for Unibill (billing, not rebuilt): it keeps the virtual currency balances the game credits.
// It sells nothing: no purchase is made or completed here.
using System.Collections.Generic;

public static class Unibiller
{
	internal static readonly Dictionary<string, decimal> balances = new Dictionary<string, decimal>();

	public static void CreditBalance(string currencyId, decimal amount) { balances[currencyId] = GetCurrencyBalance(currencyId) + amount; }

	public static decimal GetCurrencyBalance(string currencyId) { decimal b; return balances.TryGetValue(currencyId, out b) ? b : 0m; }
}
