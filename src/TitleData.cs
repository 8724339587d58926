/*
 * Serializable description of one promoted title: cache id, name, link and image address.
 */
using System;

[Serializable]
public class TitleData
{
		public string id;
		public string name;
		public string linkURL;
		public string imageURL;
}
