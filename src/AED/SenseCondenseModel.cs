/*
 * Plain data holders for a condensed search result and its per-sense entries;
 * SenseCondenseInternalList has no initialiser and stays null until a caller assigns it.
 */
using System.Collections.Generic;

namespace AED
{
	public class SenseCondenseModel
	{
		public string RootWord { get; set; }
		public string SearchWord { get; set; }
		public string Word { get; set; }
		public List<SenseCondenseInternalModel> SenseCondenseInternalList { get; set; }
		public string Pronun { get; set; }
		public string PronunUS { get; set; }
		public string PronunUK { get; set; }
	}

	public class SenseCondenseInternalModel
	{
		public int Popularity { get; set; }
		public int DefIndex { get; set; }
		public byte dbType { get; set; }
	}
}
