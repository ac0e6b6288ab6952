/// <summary>
/// Plain data for one SubNpc entry; bDel starts true and CharCode starts empty.
/// </summary>
public class SubNpc
{
    public short i16CharUnique;
    public int i32ID;
    public string CharCode = string.Empty;
    public bool bLoad;
    public bool bDel = true;   //삭제 유무를 표시합니다.
}
