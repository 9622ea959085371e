/*
 * Extension method that reformats a parseable date string as dd/MM/yyyy, returning "" for null or
 * empty input.
 */
using System;

namespace WEB.WSTOOLS.clsDate
{
    public static class ClasseDate
    {
        public static string pvgFormaterDate(this string vppDate)
        {
            if (string.IsNullOrEmpty(vppDate)) return "";
            return DateTime.Parse(vppDate).ToString("dd/MM/yyyy");
        }
    }
}
