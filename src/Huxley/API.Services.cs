/*
 * Declares lookups used by the integration. One returns all tags. Another returns an employee's
 * payroll details by employee id, which may be null. A third fetches an employment classification
 * by id. EmploymentClassificationId is nullable and has the same int type that GetItemById takes.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.API.Services.Entities
{
    public interface ITagService
    {
        IEnumerable<ITag> GetAllItems();
    }
}

namespace VALNEVIK.Huxley.API.Services.PayrollAU
{
    public interface IEmployeePayrollDetails
    {
        /// <summary>
        /// Nullable, so an employee may have no recorded date of birth.
        /// </summary>
        DateTime? DateOfBirth { get; }
        Gender EmployeeGender { get; }
        int? EmploymentClassificationId { get; }
    }

    public interface IEmploymentClassification
    {
        string Description { get; }
    }

    public interface IIntEmployeePayrollDetailsService
    {
        /// <summary>
        /// Returns null when the employee has no payroll details.
        /// </summary>
        IEmployeePayrollDetails GetEmployeePayrollDetailsByEmployee(int employeeId);
    }

    public interface IIntEmploymentClassificationService
    {
        IEmploymentClassification GetItemById(int id);
    }
}
