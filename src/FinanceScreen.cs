/*
 * Draws the managed club's finances: the balance, then income and expenditure groups, each with a
 * this-week column and an all-sheets column. Profit is income minus expenditure, worked out
 * separately for each column. DrawRows takes a function that turns a balance sheet into an array
 * of values. That array's order must match the row-name array, because the index pairs each label
 * key "finance-" plus a name with its value. Row objects are found by the path group plus "/" plus
 * name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The managed club's balance and its income and expenditure: this week's balance sheet beside the
/// total of every weekly sheet so far.
/// </summary>
public class FinanceScreen : MonoBehaviour
{
    /// <summary>
    /// These orders must match GetIncome and GetExpenditure; adding a ledger field means changing
    /// both the names and the getter.
    /// </summary>
    private static readonly string[] IncomeRows = { "GateReceipts", "SeasonTicketReceipts", "TVRevenue", "Sponsor", "Merchandise", "OtherIncome", "TransferIncome" };
    private static readonly string[] ExpenditureRows = { "PlayerWages", "StaffWages", "TrainingGround", "YouthAcademy", "Administration", "Overheads", "GroundMaintenance", "TransferFees" };

    public void drawFinanceScreen()
    {
        ManagedClub club = Game.instance.ManagedClub[Game.instance.g_currUser];
        transform.Find("Balance").GetComponent<Text>().text = Translation.GetText("balance") + ": " + Helpers.GetValueText(club.Balance, true);

        transform.Find("Header/ThisWeek").GetComponent<Text>().text = Translation.GetText("this-week");
        transform.Find("Header/Total").GetComponent<Text>().text = Translation.GetText("total");

        // When the current sheet index is past the end of the list, a new BalanceSheet is drawn in
        // the this-week column.
        BalanceSheet week = club.CurrentBalanceSheet < club.BalanceSheet.Count ? club.BalanceSheet[club.CurrentBalanceSheet] : new BalanceSheet();
        double[] income = DrawRows("Income", IncomeRows, GetIncome, week, club.BalanceSheet);
        double[] costs = DrawRows("Expenditure", ExpenditureRows, GetExpenditure, week, club.BalanceSheet);
        // Each column is its own subtraction; for example, income of 500 this week and costs of
        // 320 give a profit of 180.
        DrawRow(transform.Find("Profit"), "profit", income[0] - costs[0], income[1] - costs[1]);
    }

    /// <summary>
    /// The group's title, a row a ledger field and the group's total row; returns this week's and
    /// the overall sums.
    /// </summary>
    private double[] DrawRows(string group, string[] rows, Func<BalanceSheet, double[]> values, BalanceSheet week, List<BalanceSheet> sheets)
    {
        double[] weekValues = values(week);
        double[] totals = new double[rows.Length];
        // The total runs over every sheet in the list, including this week's own sheet when it is
        // in the list.
        foreach (BalanceSheet sheet in sheets)
        {
            double[] sheetValues = values(sheet);
            for (int i = 0; i < rows.Length; i++)
            {
                totals[i] += sheetValues[i];
            }
        }

        double[] sums = new double[2];
        // The title key is the group name in lower case, so "Income" uses "income".
        transform.Find(group + "/Title").GetComponent<Text>().text = Translation.GetText(group.ToLower());
        for (int i = 0; i < rows.Length; i++)
        {
            DrawRow(transform.Find(group + "/" + rows[i]), "finance-" + rows[i], weekValues[i], totals[i]);
            sums[0] += weekValues[i];
            sums[1] += totals[i];
        }
        // The total row's key is "total-" plus the group name in lower case, for example
        // "total-expenditure".
        DrawRow(transform.Find(group + "/Total"), "total-" + group.ToLower(), sums[0], sums[1]);
        // sums[0] is this week's sum and sums[1] is the sum over all sheets, which
        // drawFinanceScreen subtracts column by column.
        return sums;
    }

    private static void DrawRow(Transform row, string labelKey, double week, double total)
    {
        row.Find("Label").GetComponent<Text>().text = Translation.GetText(labelKey);
        row.Find("ThisWeek").GetComponent<Text>().text = Helpers.GetValueText(week, true);
        row.Find("Total").GetComponent<Text>().text = Helpers.GetValueText(total, true);
    }

    private static double[] GetIncome(BalanceSheet sheet)
    {
        return new[] { sheet.GateReceipts, sheet.SeasonTicketReceipts, sheet.TVRevenue, sheet.Sponsor, sheet.Merchandise, sheet.OtherIncome, sheet.TransferIncome };
    }

    private static double[] GetExpenditure(BalanceSheet sheet)
    {
        return new[] { sheet.PlayerWages, sheet.StaffWages, sheet.TrainingGround, sheet.YouthAcademy, sheet.Administration, sheet.Overheads, sheet.GroundMaintenance, sheet.TransferFees };
    }
}
