/*
 * A serializable set of fifteen named double amounts, one per finance line, from player wages to
 * transfer fees. It has no behaviour of its own.
 */
using System;

[Serializable]
public class BalanceSheet
{
    public double PlayerWages;
    public double StaffWages;
    public double TrainingGround;
    public double YouthAcademy;
    public double Administration;
    public double Overheads;
    public double GroundMaintenance;
    public double GateReceipts;
    public double SeasonTicketReceipts;
    public double TVRevenue;
    public double Sponsor;
    public double Merchandise;
    public double OtherIncome;
    public double TransferIncome;
    public double TransferFees;
}
