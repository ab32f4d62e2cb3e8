using UnityEngine;

public class ItemWepon : MonoBehaviour {
	// 0ナイフ
	// 1ピストル
	// 2アサルトライフル
	// 3念力銃
	// 4武器生成(消滅）
	// 5テレポート
	// 6ビックベアー
	// 7銃器を使わず念力で攻撃
	// 8お掃除銃
	// 9パトカー
	// 10花火
	// 11ゾンビマイクロ波
	// 12ヒップホップ
	// 13画面引っ張り
	// 14スパーク
	// 15ガトリング砲
	// 16クリスタル
	// 17ミサイル

	public int No;

	/// <summary>
	/// Returns the weapon type index listed in the comments above No.
	/// </summary>
	public int GetNo() {
		return No;
	}

	public void Delete() {
		Destroy (this.gameObject);
		Destroy (this);
	}
}
