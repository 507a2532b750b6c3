using System;

public class PageInfo
	{
		private int page;
		private int size;
		private string label;
		[NonSerialized]
		internal string Key;
		public int Page
		{
			get
			{
				return page;
			}
			set
			{
				page = value;
			}
		}
		public int Size
		{
			get
			{
				return size;
			}
			set
			{
				size = value;
			}
		}
		public string Label
		{
			get
			{
				return label;
			}
			set
			{
				label = value;
			}
		}
		public PageInfo()
		{
		}
		public PageInfo(int page, int size, string label)
		{
			Page = page;
			Size = size;
			Label = label;
		}
	}
