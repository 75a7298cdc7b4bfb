namespace nyaUpdate.Properties
{
	/// <summary>
	///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
	/// </summary>
	internal class Resources
	{

		private static global::System.Resources.ResourceManager _resMgr;

		private static global::System.Globalization.CultureInfo _resCulture;

		internal Resources()
		{
		}

		/// <summary>
		///   このクラスで使用されているキャッシュされた ResourceManager のインスタンスを返します。
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if ((_resMgr == null))
				{
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("nyaUpdate.Properties.Resources", typeof(Resources).Assembly);
					_resMgr = temp;
				}
				return _resMgr;
			}


		}

		/// <summary>
		///   このクラスを使用して、すべてのリソース検索に対する現在のスレッドの CurrentUICulture
		///   プロパティをオーバーライドします。
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return _resCulture;
			}
			set
			{
				_resCulture = value;
			}
		}
	}
}
