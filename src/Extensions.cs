using System.Collections.Generic;

public static class Extensions
{
    public static T[] ExceptElement<T>(this T[] arr, int idx)
    {
        var newarr = new T[arr.Length - 1];

        if (idx > 0)
        {
            System.Array.Copy(arr, newarr, idx);
        }


        if (idx < arr.Length - 1)
        {
            System.Array.Copy(
                arr, // 원본
                idx + 1, // 원본이 복사되기 시작할 인덱스 
                newarr,  // 복사될 배열 
                idx, // 새배열이 복사되기 시작할 인덱스 
                arr.Length - idx - 1 // 복사될 원본의 인댁스 길이
            );
        }

        return newarr;
    }

    public static T[] ReplaceElement<T>(this T[] arr, int idx, T elem)
    {
        var newarr = new T[arr.Length];
        System.Array.Copy(arr, newarr, arr.Length);
        newarr[idx] = elem;

        return newarr;
    }

    public static IEnumerable<int> ReverseRange(int start, int count)
    {
        var x = start;
        for (var i = 0; i < count; i++)
        {
            yield return x;
            x--;
        }
    }
}
